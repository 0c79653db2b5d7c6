// Stand-in for the maker's native library ixbedor.win64.dll (base entry points).
#include "common.h"
