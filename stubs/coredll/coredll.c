/* Stand-in for the device's coredll.dll, built as libcoredll.so, which Mono loads for
 * DllImport("coredll.dll"). It holds only the calls that GALROVIA makes: what this machine can
 * do is done for real, what only the device can do is reported on standard error. */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "gdiplus.h"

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

typedef struct { int32_t x, y; uint16_t red, green, blue, alpha; } TRIVERTEX;
typedef struct { uint32_t upperLeft, lowerRight; } GRADIENT_RECT;

/* One 8-bit channel at step k of steps, from the 16-bit channel a to the 16-bit channel b. */
static uint32_t Mix(uint16_t a, uint16_t b, int k, int steps)
{
    return (uint32_t)(steps > 0 ? ((int64_t)a * (steps - k) + (int64_t)b * k) / steps : a) >> 8;
}

/* Fills each rectangle from its upper-left vertex's colour to its lower-right vertex's, left to
 * right (GRADIENT_FILL_RECT_H, 0) or top to bottom (GRADIENT_FILL_RECT_V, 1), a line at a time. */
int GradientFill(void *hdc, const TRIVERTEX *vertex, uint32_t vertices, const GRADIENT_RECT *mesh, uint32_t rects, uint32_t mode)
{
    void *graphics, *brush;
    uint32_t r;
    int i;

    if (mode > 1 || GdipCreateFromHDC(hdc, &graphics) != 0)
        return 0;
    for (r = 0; r < rects; r++) {
        const TRIVERTEX *a = &vertex[mesh[r].upperLeft], *b = &vertex[mesh[r].lowerRight];
        int from = mode ? a->y : a->x, to = mode ? b->y : b->x;
        for (i = from; i < to; i++) {
            int steps = to - from - 1, k = i - from;
            GdipCreateSolidFill(0xFF000000u | Mix(a->red, b->red, k, steps) << 16
                                | Mix(a->green, b->green, k, steps) << 8 | Mix(a->blue, b->blue, k, steps), &brush);
            if (mode)
                GdipFillRectangleI(graphics, brush, a->x, i, b->x - a->x, 1);
            else
                GdipFillRectangleI(graphics, brush, i, a->y, 1, b->y - a->y);
            GdipDeleteBrush(brush);
        }
    }
    GdipDeleteGraphics(graphics);
    return 1;
}

typedef struct { uint8_t op, flags, sourceConstantAlpha, alphaFormat; } BLENDFUNCTION;

/* Here an HDC's pixels cannot be read, so the two blits are only reported. */
int AlphaBlend(void *dest, int x, int y, int width, int height, void *src, int xSrc, int ySrc, int widthSrc, int heightSrc, BLENDFUNCTION blend)
{
    fprintf(stderr, "coredll stand-in: AlphaBlend(%p, %d, %d, %d, %d, %p, %d, %d, %d, %d, op %u flags %u alpha %u format %u)\n",
            dest, x, y, width, height, src, xSrc, ySrc, widthSrc, heightSrc, blend.op, blend.flags, blend.sourceConstantAlpha, blend.alphaFormat);
    return 1;
}

int BitBlt(void *dest, int x, int y, int width, int height, void *src, int xSrc, int ySrc, uint32_t rop)
{
    fprintf(stderr, "coredll stand-in: BitBlt(%p, %d, %d, %d, %d, %p, %d, %d, 0x%08X)\n", dest, x, y, width, height, src, xSrc, ySrc, rop);
    return 1;
}
