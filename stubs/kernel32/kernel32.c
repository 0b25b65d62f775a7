/*
 * Small replacement for the three kernel32.dll functions that src/LPTControl.cs P/Invokes
 * (CreateFile, WriteFile, CloseHandle), so that under Mono on Linux it writes to a port
 * (a device such as /dev/lp0 or /dev/ttyS0, or a plain file standing for it).
 * Mono loads it as libkernel32.so through the dllmap in src/Common.dll.config.
 * Build: gcc -shared -fPIC -o <output dir>/libkernel32.so stubs/kernel32/kernel32.c
 *
 * Signatures follow LPTControl's DllImport declarations as Mono marshals them on 64-bit Linux:
 * int arguments are 32-bit, the (ANSI) string arrives as a UTF-8 char*, byte[] and ref arguments
 * as pointers, and bool results as a 32-bit BOOL (nonzero = true).
 */
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>

#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4

/* Opens the named file or device for writing as dwCreationDisposition asks; returns the descriptor, or -1. */
int CreateFile(const char *lpFileName, unsigned int dwDesiredAccess, int dwShareMode, int lpSecurityAttributes,
               int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile)
{
    int flags = O_WRONLY | O_NOCTTY;

    switch (dwCreationDisposition) {
    case CREATE_NEW:    flags |= O_CREAT | O_EXCL;  break;
    case CREATE_ALWAYS: flags |= O_CREAT | O_TRUNC; break;
    case OPEN_EXISTING:                             break;
    case OPEN_ALWAYS:   flags |= O_CREAT;           break;
    default:            return -1;
    }
    if (lpFileName == NULL)
        return -1;
    return open(lpFileName, flags, 0666);
}

/* Writes all nNumberOfBytesToWrite bytes; stores the count written; returns nonzero on success.
 * The standard streams 0-2 are never a port that CreateFile opened (0 is LPTControl's handle before Open). */
int WriteFile(int hFile, const unsigned char *lpBuffer, int nNumberOfBytesToWrite, int *lpNumberOfBytesWritten,
              void *lpOverlapped)
{
    int done = 0;

    if (hFile <= 2)
        return 0;

    while (done < nNumberOfBytesToWrite) {
        ssize_t n = write(hFile, lpBuffer + done, (size_t)(nNumberOfBytesToWrite - done));
        if (n < 0) {
            if (errno == EINTR)
                continue;
            break;
        }
        done += (int)n;
    }
    if (lpNumberOfBytesWritten != NULL)
        *lpNumberOfBytesWritten = done;
    return done == nNumberOfBytesToWrite;
}

/* Closes the descriptor; returns nonzero on success. Refuses the standard streams 0-2. */
int CloseHandle(int hObject)
{
    return hObject > 2 && close(hObject) == 0;
}
