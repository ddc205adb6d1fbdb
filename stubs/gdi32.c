/* Stand-in for gdi32 on Unix: DeleteObject releases a bitmap handle made by the stand-in driver (stubs/). */
#include <stdlib.h>

int DeleteObject(void *p) { free(p); return p != 0; }
