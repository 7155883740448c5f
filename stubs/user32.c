/* Stand-in for the Windows display API (user32.dll), built as libuser32.so; not part of the
 * launcher. Its EnumDisplaySettings answers from the X server that DISPLAY names: mode numbers
 * run, in order, over the sizes that XRandR lists for each screen of that display. */
#include <X11/Xlib.h>
#include <X11/extensions/Xrandr.h>

/* Mirrors the field layout of LauncherOptions.DEVMODE. */
typedef struct
{
    char dmDeviceName[32];
    short dmSpecVersion;
    short dmDriverVersion;
    short dmSize;
    short dmDriverExtra;
    int dmFields;
    int dmPositionX;
    int dmPositionY;
    int dmDisplayOrientation;
    int dmDisplayFixedOutput;
    short dmColor;
    short dmDuplex;
    short dmYResolution;
    short dmTTOption;
    short dmCollate;
    char dmFormName[32];
    short dmLogPixels;
    int dmBitsPerPel;
    int dmPelsWidth;
    int dmPelsHeight;
    int dmDisplayFlags;
    int dmDisplayFrequency;
    int dmICMMethod;
    int dmICMIntent;
    int dmMediaType;
    int dmDitherType;
    int dmReserved1;
    int dmReserved2;
    int dmPanningWidth;
    int dmPanningHeight;
} DEVMODE;

/* Kept open: an X server resets when its last client leaves, and refuses connections meanwhile. */
static Display *display;

int EnumDisplaySettings(const char *deviceName, int modeNum, DEVMODE *devMode)
{
    /* Like the real call, it needs dmSize set to the structure's size. */
    if (devMode->dmSize != sizeof(DEVMODE))
        return 0;
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    for (int screen = 0; screen < ScreenCount(display); screen++)
    {
        int count = 0;
        XRRScreenSize *sizes = XRRSizes(display, screen, &count);
        if (modeNum < count)
        {
            devMode->dmPelsWidth = sizes[modeNum].width;
            devMode->dmPelsHeight = sizes[modeNum].height;
            return 1;
        }
        modeNum -= count;
    }
    return 0;
}
