/*
 * Stand-in for user32.dll's GetDCEx and ReleaseDC, the user32 functions the program calls
 * (CustomBaseControl's Paint handler through Win32APICalls, to draw a coloured border).
 * Mono loads this file, built as libUser32.so beside the program, for DllImport("User32.dll").
 *
 * Under Mono on X11 a control's Handle is an X window, and Mono's Graphics.FromHdc hands the
 * "hdc" to libgdiplus's GdipCreateFromHDC, which takes it for a GDI+ graphics and draws on that
 * graphics' display and drawable. So the device context returned here is such a graphics.
 */
#include <X11/Xlib.h>
#include <pthread.h>
#include <unistd.h>

typedef void GpGraphics;
extern int GdipCreateFromXDrawable_linux(Drawable d, Display *dpy, GpGraphics **graphics);
extern int GdipDeleteGraphics(GpGraphics *graphics);

#define DCX_WINDOW 0x1
#define CACHED_DCS 32

static Display *display;
static struct { Drawable drawable; GpGraphics *graphics; } dcs[CACHED_DCS];
static int next_dc;
static volatile int calls;

/* Mono paints a control's own border (WM_NCPAINT) after its first WM_PAINT, where Windows paints
   it before. So what is drawn on this connection is sent once the painting has been quiet for a
   while, and then lies over Mono's border as it does over Windows' border. */
static void *flush_when_quiet(void *unused)
{
    int seen = -1;
    (void)unused;
    for (;;) {
        usleep(200000);
        if (calls == seen)
            XFlush(display);
        seen = calls;
    }
    return NULL;
}

void *GetDCEx(void *hWnd, void *hrgnClip, int flags)
{
    Drawable drawable = (Drawable)hWnd;
    pthread_t flusher;
    int i;

    (void)hrgnClip;
    if (!display) {
        XInitThreads();
        display = XOpenDisplay(NULL);
        if (!display)
            return NULL;
        pthread_create(&flusher, NULL, flush_when_quiet, NULL);
    }
    calls++;
    if (flags & DCX_WINDOW) {
        /* The window DC takes in the border. Mono's X11 driver keeps a control's border in the
           parent ("whole") window of the client window that Handle names. */
        Window root, parent, *children;
        unsigned int count;
        if (XQueryTree(display, drawable, &root, &parent, &children, &count)) {
            if (children)
                XFree(children);
            if (parent != root)
                drawable = parent;
        }
    }
    /* Like Windows' DC cache: a window gets its DC again, and the oldest entry makes room. */
    for (i = 0; i < CACHED_DCS; i++)
        if (dcs[i].graphics && dcs[i].drawable == drawable)
            return dcs[i].graphics;
    if (dcs[next_dc].graphics)
        GdipDeleteGraphics(dcs[next_dc].graphics);
    dcs[next_dc].graphics = NULL;
    if (GdipCreateFromXDrawable_linux(drawable, display, &dcs[next_dc].graphics) != 0)
        return NULL;
    dcs[next_dc].drawable = drawable;
    i = next_dc;
    next_dc = (next_dc + 1) % CACHED_DCS;
    return dcs[i].graphics;
}

/* The device context goes back to the cache above, where the window's next GetDCEx finds it. */
int ReleaseDC(void *hWnd, void *hDC)
{
    int i;

    (void)hWnd;
    for (i = 0; i < CACHED_DCS; i++)
        if (dcs[i].graphics && dcs[i].graphics == hDC)
            return 1;
    return 0;
}
