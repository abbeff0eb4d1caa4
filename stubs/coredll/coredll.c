/*
 * Stand-in for the handheld's system library coredll.dll (Windows CE), for running the terminal
 * client under Mono on Linux. It provides only the entry points that src/Define/Define.cs
 * declares (COREAPI):
 *   CreateMutex / GetLastError / ReleaseMutex - a named mutex as an flock()ed file in /tmp, so a
 *     second process asking for the same name gets a handle and GetLastError() == 183
 *     (ERROR_ALREADY_EXISTS), as on the device.
 *   GetLocalTime / SetLocalTime - the terminal's clock: SetLocalTime keeps the difference from
 *     this machine's clock for the life of the process instead of changing the machine's clock.
 *   ImmDisableIME - there is no input method to turn off; it reports success.
 * Built by src/PDAVII.csproj as libcoredll.so beside PDAVII.exe; App.config maps the name.
 */
#include <fcntl.h>
#include <stdio.h>
#include <sys/file.h>
#include <time.h>
#include <unistd.h>

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static int last_error;
static time_t clock_offset;

int CreateMutex(int attributes, int initial_owner, const char *name)
{
    char path[256];
    int fd;
    (void)attributes;
    (void)initial_owner;
    snprintf(path, sizeof path, "/tmp/coredll-mutex-%s", name ? name : "");
    fd = open(path, O_RDWR | O_CREAT, 0666);
    if (fd < 0) {
        last_error = 5;
        return 0;
    }
    last_error = flock(fd, LOCK_EX | LOCK_NB) == 0 ? 0 : 183;
    return fd + 1;
}

int ReleaseMutex(int handle)
{
    if (handle <= 0)
        return 0;
    flock(handle - 1, LOCK_UN);
    return close(handle - 1) == 0;
}

int GetLastError(void)
{
    return last_error;
}

void GetLocalTime(SYSTEMTIME *st)
{
    struct timespec now;
    struct tm tm;
    time_t t;
    clock_gettime(CLOCK_REALTIME, &now);
    t = now.tv_sec + clock_offset;
    localtime_r(&t, &tm);
    st->wYear = (unsigned short)(tm.tm_year + 1900);
    st->wMonth = (unsigned short)(tm.tm_mon + 1);
    st->wDayOfWeek = (unsigned short)tm.tm_wday;
    st->wDay = (unsigned short)tm.tm_mday;
    st->wHour = (unsigned short)tm.tm_hour;
    st->wMinute = (unsigned short)tm.tm_min;
    st->wSecond = (unsigned short)tm.tm_sec;
    st->wMilliseconds = (unsigned short)(now.tv_nsec / 1000000);
}

int SetLocalTime(const SYSTEMTIME *st)
{
    struct tm tm = {0};
    time_t t;
    tm.tm_year = st->wYear - 1900;
    tm.tm_mon = st->wMonth - 1;
    tm.tm_mday = st->wDay;
    tm.tm_hour = st->wHour;
    tm.tm_min = st->wMinute;
    tm.tm_sec = st->wSecond;
    tm.tm_isdst = -1;
    t = mktime(&tm);
    if (t == (time_t)-1)
        return 0;
    clock_offset = t - time(NULL);
    return 1;
}

int ImmDisableIME(unsigned int thread_id)
{
    (void)thread_id;
    return 1;
}
