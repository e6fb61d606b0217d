/* Stand-in for the WebGL plugin src/Plugins/openWindow.jslib: no browser runs here, so openWindow
   prints the address that the browser is asked to open in a new window. Built as lib__Internal.so. */
#include <stdio.h>

void openWindow(const char *url)
{
    printf("browser: open window %s\n", url);
    fflush(stdout);
}
