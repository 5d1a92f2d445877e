/*
 * Stand-in for the TSPL label printer SDK behind Freedom.Report's tspl_dll, built on Linux as libtspl.so, with the
 * calls PriceTagPrintService makes. No printer is driven: PortOpen opens the file "<port>.prn" (for instance
 * USB.prn) in the folder that the environment variable FREEDOM_SPOOL_DIR names, and every later call appends the
 * TSPL command it stands for (CLS, SIZE/SPEED/DENSITY/GAP/OFFSET, TEXT, BARCODE, PRINT), one per line. The printer
 * always reports status 0 (ready). Calls return 0 on success; PortOpen returns -1 without that folder.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { FILE *port; } printer_t;

int PrinterCreator(void **printer, const char *model)
{
    (void)model;
    *printer = calloc(1, sizeof(printer_t));
    return 0;
}

int PrinterDestroy(void *printer) { free(printer); return 0; }

int PortOpen(void *handle, const char *setting)
{
    printer_t *printer = handle;
    const char *dir = getenv("FREEDOM_SPOOL_DIR");
    if (dir == NULL || setting == NULL) return -1;
    char *path = malloc(strlen(dir) + strlen(setting) + 6);
    sprintf(path, "%s/%s.prn", dir, setting);
    printer->port = fopen(path, "ab");
    free(path);
    return printer->port ? 0 : -1;
}

int PortClose(void *handle)
{
    printer_t *printer = handle;
    if (printer->port) fclose(printer->port);
    printer->port = NULL;
    return 0;
}

static int command(void *handle, const char *format, ...)
{
    printer_t *printer = handle;
    if (printer->port == NULL) return -1;
    va_list args;
    va_start(args, format);
    vfprintf(printer->port, format, args);
    va_end(args);
    fputs("\r\n", printer->port);
    return 0;
}

int TSPL_GetPrinterStatus(void *handle, int *status) { (void)handle; *status = 0; return 0; }

int TSPL_ClearBuffer(void *handle) { return command(handle, "CLS"); }

int TSPL_Setup(void *handle, int width, int height, int speed, int density, int sensor, int gap, int offset)
{
    return command(handle, "SIZE %d mm, %d mm\r\nSPEED %d\r\nDENSITY %d\r\n%s %d mm, 0 mm\r\nOFFSET %d mm",
                   width, height, speed, density, sensor ? "BLINE" : "GAP", gap, offset);
}

int TSPL_Text(void *handle, int x, int y, int font, int rotation, int xMul, int yMul, int alignment, const char *text)
{
    return command(handle, "TEXT %d,%d,\"%d\",%d,%c,%c,%d,\"%s\"", x, y, font, rotation * 90, xMul, yMul, alignment, text);
}

int TSPL_BarCode(void *handle, int x, int y, int type, int height, int readable, int rotation, int narrow, int wide,
                 const char *code)
{
    return command(handle, "BARCODE %d,%d,\"%s\",%d,%d,%d,%d,%d,\"%s\"", x, y, type == 0 ? "128" : "39", height,
                   readable, rotation * 90, narrow, wide, code);
}

int TSPL_Print(void *handle, int sets, int copies) { return command(handle, "PRINT %d,%d", sets, copies); }

int FormatError(int code, int langId, char *buffer, int offset, int size)
{
    (void)langId;
    snprintf(buffer + offset, (size_t)size, "TSPL error %d", code);
    return 0;
}
