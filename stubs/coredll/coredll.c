/* Stand-in for the device's coredll.dll, built as libcoredll.so, which Mono loads for
 * DllImport("coredll.dll"). It holds only the calls that GALROVIA makes: what this machine can
 * do is done for real, what only the device can do is reported on standard error. */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* With a null module, the path of the running program. Under Mono the process is mono itself,
 * and the program is its first argument that is not an option. */
int GetModuleFileName(void *module, char *filename, int size)
{
    char args[8192], self[PATH_MAX], path[PATH_MAX];
    const char *exe = NULL;
    ssize_t n;
    size_t i, length = 0;
    FILE *f;

    if (module != NULL || size <= 0)
        return 0;
    n = readlink("/proc/self/exe", self, sizeof self - 1);
    self[n < 0 ? 0 : n] = '\0';
    exe = self;
    if (strncmp(strrchr(self, '/') ? strrchr(self, '/') + 1 : self, "mono", 4) == 0
        && (f = fopen("/proc/self/cmdline", "rb")) != NULL) {
        length = fread(args, 1, sizeof args - 1, f);
        fclose(f);
        args[length] = '\0';
        for (i = strlen(args) + 1; i < length; i += strlen(args + i) + 1) {
            if (args[i] != '-') {
                exe = args + i;
                break;
            }
        }
    }
    if (realpath(exe, path) == NULL)
        return 0;
    strncpy(filename, path, size - 1);
    filename[size - 1] = '\0';
    return (int)strlen(filename);
}

int SetSystemPowerState(const char *state, unsigned int flags, unsigned int options)
{
    fprintf(stderr, "coredll stand-in: SetSystemPowerState(%s, 0x%08X, 0x%08X): the device is asked to %s\n",
            state ? state : "NULL", flags, options, flags & 0x00200000 ? "suspend" : "change its power state");
    return 0;
}
