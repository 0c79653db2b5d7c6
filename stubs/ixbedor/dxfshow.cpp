// Stand-in for the dxfshow.exe renderer: placeholder until written.
int main() { return 0; }
