/* Stand-in for the device's imaging component, the COM server with CLSID
 * 327ABDA8-072B-11D3-9D7B-0000F81EF32E, built as libole32.so: for that CLSID Mono calls
 * CoCreateInstance from ole32.dll, found through LD_LIBRARY_PATH. Its imaging factory gives image
 * objects that decode their picture and draw it through libgdiplus when they are drawn. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "gdiplus.h"

typedef int32_t HRESULT;
#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { int32_t left, top, right, bottom; } RECT;

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46}};
static const GUID CLSID_ImagingFactory = {0x327ABDA8, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};
static const GUID IID_IImagingFactory = {0x327ABDA7, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};
static const GUID IID_IImage = {0x327ABDA9, 0x072B, 0x11D3, {0x9D, 0x7B, 0x00, 0x00, 0xF8, 0x1E, 0xF3, 0x2E}};

/* The factory, or an image: its picture's file as libgdiplus takes it (UTF-16), and for an image
 * made from a buffer the temporary copy of the buffer that the path names. */
typedef struct {
    void **vtable;
    const GUID *iid;
    long references;
    uint16_t *path;
    FILE *copy;
} Object;

static HRESULT QueryInterface(Object *self, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) != 0 && memcmp(iid, self->iid, sizeof *iid) != 0) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    __atomic_add_fetch(&self->references, 1, __ATOMIC_SEQ_CST);
    *out = self;
    return S_OK;
}

static unsigned long AddRef(Object *self)
{
    return __atomic_add_fetch(&self->references, 1, __ATOMIC_SEQ_CST);
}

static unsigned long Release(Object *self)
{
    long left = __atomic_sub_fetch(&self->references, 1, __ATOMIC_SEQ_CST);
    if (left == 0) {
        free(self->path);
        if (self->copy != NULL)
            fclose(self->copy);
        free(self);
    }
    return left;
}

static HRESULT NotImplemented(void)
{
    return E_NOTIMPL;
}

/* Draws the whole picture into dstRect, read as left, top, right, bottom. */
static HRESULT Draw(Object *self, void *hdc, const RECT *dstRect, const RECT *srcRect)
{
    void *image, *graphics;
    int status;

    (void)srcRect;
    if (GdipLoadImageFromFile(self->path, &image) != 0)
        return E_FAIL;
    status = GdipCreateFromHDC(hdc, &graphics);
    if (status == 0) {
        /* Nearest neighbour: libgdiplus's smoother modes fade the picture's edges into nothing. */
        GdipSetInterpolationMode(graphics, 5);
        status = GdipDrawImageRectI(graphics, image, dstRect->left, dstRect->top,
                                    dstRect->right - dstRect->left, dstRect->bottom - dstRect->top);
        GdipDeleteGraphics(graphics);
    }
    GdipDisposeImage(image);
    return status == 0 ? S_OK : E_FAIL;
}

static void *imageVtable[] = {
    QueryInterface, AddRef, Release,
    NotImplemented, /* GetPhysicalDimension */
    NotImplemented, /* GetImageInfo */
    NotImplemented, /* SetImageFlags */
    Draw,
    NotImplemented, /* PushIntoSink */
    NotImplemented, /* GetThumbnail */
};

static HRESULT NewImage(uint16_t *path, FILE *copy, Object **image)
{
    Object *made = calloc(1, sizeof *made);

    made->vtable = imageVtable;
    made->iid = &IID_IImage;
    made->references = 1;
    made->path = path;
    made->copy = copy;
    *image = made;
    return S_OK;
}

static HRESULT CreateImageFromFile(Object *self, const uint16_t *filename, Object **image)
{
    size_t length = 0;

    (void)self;
    while (filename[length] != 0)
        length++;
    return NewImage(memcpy(malloc((length + 1) * 2), filename, (length + 1) * 2), NULL, image);
}

/* The buffer is copied into a temporary file, which libgdiplus reads through /proc/self/fd. */
static HRESULT CreateImageFromBuffer(Object *self, const void *buffer, uint32_t size, int disposalFlag, Object **image)
{
    char name[32];
    uint16_t *path = malloc(sizeof name * 2);
    FILE *copy = tmpfile();
    size_t i;

    (void)self;
    (void)disposalFlag;
    if (copy == NULL || fwrite(buffer, 1, size, copy) != size || fflush(copy) != 0) {
        if (copy != NULL)
            fclose(copy);
        free(path);
        *image = NULL;
        return E_FAIL;
    }
    snprintf(name, sizeof name, "/proc/self/fd/%d", fileno(copy));
    for (i = 0; i < sizeof name; i++)
        path[i] = (unsigned char)name[i];
    return NewImage(path, copy, image);
}

static void *factoryVtable[] = {
    QueryInterface, AddRef, Release,
    NotImplemented, /* CreateImageFromStream */
    CreateImageFromFile,
    CreateImageFromBuffer,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    Object *factory;

    (void)outer;
    (void)context;
    *out = NULL;
    if (memcmp(clsid, &CLSID_ImagingFactory, sizeof *clsid) != 0)
        return REGDB_E_CLASSNOTREG;
    factory = calloc(1, sizeof *factory);
    factory->vtable = factoryVtable;
    factory->iid = &IID_IImagingFactory;
    return QueryInterface(factory, iid, out);
}
