/* Stand-in for the phone's native side of NativeCallController, which is linked into the app on a
 * device: prints the URL it was asked to open and returns a copy from malloc, which .NET frees. */
#include <stdio.h>
#include <string.h>

char *OpenURL(const char *url)
{
    printf("OpenURL %s\n", url);
    fflush(stdout);
    return strdup(url);
}
