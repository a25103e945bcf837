/* Stand-in glue for Process.Start(url) under Mono 6.8 (shared/DESIGN.md "Opening a web address").
   Mono 6.8 first looks for the address as a program and, when that fails, finds xdg-open but gives up before
   running it (w32process-unix.c: `if (ret == FALSE) goto done;` after the handler search). Loaded with LD_PRELOAD,
   this answers that a web address (http:// or https://) is an executable file, and runs the xdg-open found in PATH for it. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/stat.h>

static const char *url_in(const char *path)
{
    const char *p = path ? strstr(path, "://") : NULL;
    if (!p) return NULL;
    while (p > path && p[-1] != '/') p--;
    return (strncmp(p, "http://", 7) == 0 || strncmp(p, "https://", 8) == 0) ? p : NULL;
}

int access(const char *path, int mode)
{
    static int (*real)(const char *, int);
    if (url_in(path)) return 0;
    if (!real) real = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
    return real(path, mode);
}

int faccessat(int dirfd, const char *path, int mode, int flags)
{
    static int (*real)(int, const char *, int, int);
    if (url_in(path)) return 0;
    if (!real) real = (int (*)(int, const char *, int, int))dlsym(RTLD_NEXT, "faccessat");
    return real(dirfd, path, mode, flags);
}

/* An address is a file with execute permission. */
static int url_stat(const char *path, struct stat *st)
{
    memset(st, 0, sizeof *st);
    st->st_mode = S_IFREG | 0755;
    return 0;
}

int stat(const char *path, struct stat *st)
{
    static int (*real)(const char *, struct stat *);
    if (url_in(path)) return url_stat(path, st);
    if (!real) real = (int (*)(const char *, struct stat *))dlsym(RTLD_NEXT, "stat");
    return real(path, st);
}

int stat64(const char *path, struct stat64 *st)
{
    static int (*real)(const char *, struct stat64 *);
    if (url_in(path)) return url_stat(path, (struct stat *)st);
    if (!real) real = (int (*)(const char *, struct stat64 *))dlsym(RTLD_NEXT, "stat64");
    return real(path, st);
}

int execve(const char *path, char *const argv[], char *const envp[])
{
    static int (*real)(const char *, char *const[], char *const[]);
    if (!real) real = (int (*)(const char *, char *const[], char *const[]))dlsym(RTLD_NEXT, "execve");
    const char *url = url_in(path);
    if (url) {
        char *args[] = { "xdg-open", (char *)url, NULL };
        return execvp("xdg-open", args);
    }
    return real(path, argv, envp);
}
