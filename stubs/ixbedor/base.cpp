// Stand-in for the maker's native library ixbedor.win64.dll (base entry points): start-up, string
// release, base information, the machine PIN and the licence. The licence cannot be checked by a
// stand-in, so Authentication always refuses and HasPermission always answers false.
#include "common.h"
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#ifdef _WIN32
#include <windows.h>
#else
#include <unistd.h>
#endif

static std::string machine_name()
{
    char name[256] = {0};
#ifdef _WIN32
    DWORD size = sizeof(name);
    GetComputerNameA(name, &size);
#else
    gethostname(name, sizeof(name) - 1);
#endif
    return name;
}

// Nothing to set up: the data come with EC_Load and AC_Load.
IXB_API void Init()
{
}

IXB_API int HasPermission(const char*)
{
    return 0;
}

IXB_API void FreeString(void* address)
{
    std::free(address);
}

IXB_API int GetBaseInfo(const unsigned char*, char** response)
{
    return respond(json{{"Base", base(true)}, {"Info", {{"Machine", machine_name()}}}}, response);
}

// The PIN: a 64-bit FNV-1a hash of the machine name, as 16 digits in groups of four.
IXB_API int GetPINCode(const unsigned char*, char** response)
{
    uint64_t hash = 14695981039346656037ull;
    for (unsigned char c : machine_name()) {
        hash ^= c;
        hash *= 1099511628211ull;
    }
    char digits[17];
    std::snprintf(digits, sizeof(digits), "%016llu", static_cast<unsigned long long>(hash % 10000000000000000ull));
    std::string pin = std::string(digits, 4) + "-" + std::string(digits + 4, 4) + "-" + std::string(digits + 8, 4) + "-" + std::string(digits + 12, 4);
    return respond(base(true, pin), response);
}

IXB_API int Authentication(const unsigned char*, char** response)
{
    return respond(json{{"Base", base(false, "The licence cannot be checked: this native library is a stand-in and accepts no key.")},
                        {"Token", nullptr}, {"UserInfo", nullptr}},
                   response);
}
