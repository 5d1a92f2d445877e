/*
 * Stand-in for the Windows spooler calls that Freedom.Report's RawPrinterHelper makes (winspool: OpenPrinterA,
 * StartDocPrinterA, StartPagePrinter, WritePrinter, EndPagePrinter, EndDocPrinter, ClosePrinter), built on Linux as
 * libwinspool.Drv.so. No printer is driven: each job's bytes are appended, as they come, to the file
 * "<printer name>.prn" in the folder that the environment variable FREEDOM_SPOOL_DIR names ('/' in a printer name
 * becomes '_'). Without that variable OpenPrinterA fails, as for an unknown printer.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *path; FILE *job; } printer_t;

int OpenPrinterA(const char *name, void **handle, void *defaults)
{
    (void)defaults;
    const char *dir = getenv("FREEDOM_SPOOL_DIR");
    if (dir == NULL || name == NULL || *name == '\0') return 0;
    printer_t *printer = calloc(1, sizeof *printer);
    printer->path = malloc(strlen(dir) + strlen(name) + 6);
    sprintf(printer->path, "%s/%s.prn", dir, name);
    for (char *c = printer->path + strlen(dir) + 1; *c; c++) if (*c == '/') *c = '_';
    *handle = printer;
    return 1;
}

int StartDocPrinterA(void *handle, int level, void *docInfo)
{
    (void)level; (void)docInfo;
    printer_t *printer = handle;
    printer->job = fopen(printer->path, "ab");
    return printer->job != NULL;
}

int StartPagePrinter(void *handle) { (void)handle; return 1; }

int WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    printer_t *printer = handle;
    *written = printer->job ? (int)fwrite(bytes, 1, (size_t)count, printer->job) : 0;
    return *written == count;
}

int EndPagePrinter(void *handle) { (void)handle; return 1; }

int EndDocPrinter(void *handle)
{
    printer_t *printer = handle;
    if (printer->job) fclose(printer->job);
    printer->job = NULL;
    return 1;
}

int ClosePrinter(void *handle)
{
    printer_t *printer = handle;
    if (printer->job) fclose(printer->job);
    free(printer->path);
    free(printer);
    return 1;
}
