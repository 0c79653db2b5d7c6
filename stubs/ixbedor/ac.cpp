// Stand-in for the maker's native library ixbedor.win64.dll (ac entry points).
#include "common.h"
