// Stand-in for the maker's native library ixbedor.win64.dll (ec entry points).
#include "common.h"
