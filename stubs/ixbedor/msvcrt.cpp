// Stand-in for msvcrt.dll off Windows: an empty library, so that [DllImport("msvcrt.dll")] free
// binds to the C library's free, which this stand-in's buffers are allocated for (malloc).
