/* Stand-in for the Windows user32.dll FindWindow: there are no Windows windows here,
 * so no window is ever found and the handle is 0. */
#include <stddef.h>

void *FindWindow(const char *class_name, const char *window_name)
{
    return NULL;
}
