/* Stand-in for the Windows API (kernel32, user32, shell32) that the code imports with DllImport.
 * Mono on Linux loads this library in their place (dllmap in the .config files that
 * Directory.Build.targets writes). Functions with a meaning on Linux do the real work: the ini
 * file pair, GetLongPathName, _lopen/CloseHandle, and CreateFile on a named pipe made by Mono's
 * NamedPipeServerStream. The window calls find no Windows window and answer as Windows does then. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>

/* ---- kernel32: ini files ("private profiles") ---- */

static pthread_mutex_t ini_lock = PTHREAD_MUTEX_INITIALIZER;

static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *text = NULL;
    if (!f) return NULL;
    FILE *m = open_memstream(&text, len);
    char buf[4096];
    size_t n;
    while ((n = fread(buf, 1, sizeof buf, f)) > 0) fwrite(buf, 1, n, m);
    fclose(m);
    fclose(f);
    return text;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s)) (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int name_eq(const char *s, const char *e, const char *name)
{
    return strlen(name) == (size_t)(e - s) && strncasecmp(s, name, e - s) == 0;
}

struct hit {
    const char *sec_start, *sec_end; /* section header line; end of its last non-blank line */
    const char *line, *line_end;     /* the key's line */
    const char *val, *val_end;       /* its trimmed value */
};

/* Finds section and key (names without case, blanks around names and values ignored, ';' starts
 * a comment line). Returns 1 when the key is there. */
static int find(const char *text, size_t len, const char *section, const char *key, struct hit *h)
{
    const char *p = text, *end = text + len;
    memset(h, 0, sizeof *h);
    while (p < end) {
        const char *nl = memchr(p, '\n', end - p), *next = nl ? nl + 1 : end;
        const char *s = p, *e = nl ? nl : end;
        trim(&s, &e);
        if (s < e && *s == '[') {
            if (h->sec_start) break;
            const char *ns = s + 1, *ne = memchr(ns, ']', e - ns);
            if (!ne) ne = e;
            trim(&ns, &ne);
            if (name_eq(ns, ne, section)) { h->sec_start = p; h->sec_end = next; }
        } else if (h->sec_start && s < e && *s != ';') {
            const char *eq = memchr(s, '=', e - s), *ke = eq;
            h->sec_end = next;
            if (eq && key) {
                trim(&s, &ke);
                if (name_eq(s, ke, key)) {
                    h->line = p; h->line_end = next; h->val = eq + 1; h->val_end = e;
                    trim(&h->val, &h->val_end);
                    return 1;
                }
            }
        }
        p = next;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size,
                            const char *file)
{
    const char *v = def ? def : "", *ve = v + strlen(v);
    size_t len, n;
    struct hit h;
    if (size <= 0) return 0;
    pthread_mutex_lock(&ini_lock);
    char *text = read_all(file, &len);
    pthread_mutex_unlock(&ini_lock);
    if (text && find(text, len, section, key, &h)) {
        v = h.val; ve = h.val_end;
        if (ve - v >= 2 && (*v == '"' || *v == '\'') && ve[-1] == *v) { v++; ve--; }
    } else {
        while (ve > v && isspace((unsigned char)ve[-1])) ve--;
    }
    n = ve - v;
    if (n > (size_t)size - 1) {
        n = size - 1;
        while (n > 0 && (v[n] & 0xC0) == 0x80) n--; /* do not cut a UTF-8 character */
    }
    memcpy(ret, v, n);
    ret[n] = 0;
    free(text);
    return (int)n;
}

/* A null value deletes the key, a null key the whole section. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    size_t len = 0, outlen;
    char *out = NULL;
    struct hit h;
    int ok = 0;
    pthread_mutex_lock(&ini_lock);
    char *text = read_all(file, &len);
    if (!text) text = strdup("");
    const char *nl = strstr(text, "\r\n") ? "\r\n" : "\n", *end = text + len, *cut, *rest;
    FILE *o = open_memstream(&out, &outlen);
    if (find(text, len, section, key, &h)) { cut = h.line; rest = h.line_end; }
    else if (h.sec_start && !key) { cut = h.sec_start; rest = h.sec_end; }
    else { cut = rest = h.sec_start ? h.sec_end : end; }
    fwrite(text, 1, cut - text, o);
    if (key && val) {
        if (cut > text && cut[-1] != '\n') fputs(nl, o);
        if (!h.sec_start) fprintf(o, "[%s]%s", section, nl);
        fprintf(o, "%s=%s%s", key, val, nl);
    }
    fwrite(rest, 1, end - rest, o);
    fclose(o);
    FILE *f = fopen(file, "wb");
    if (f) ok = fwrite(out, 1, outlen, f) == outlen && fclose(f) == 0;
    pthread_mutex_unlock(&ini_lock);
    free(text);
    free(out);
    return ok;
}

/* ---- kernel32: files ---- */

/* Linux has no short names, and names keep their case: an existing path is its own long form.
 * Lengths count UTF-16 characters, as the managed caller does. */
int GetLongPathName(const char *shortPath, char *longPath, int cch)
{
    int chars = 0;
    if (access(shortPath, F_OK) != 0) return 0;
    for (const unsigned char *p = (const unsigned char *)shortPath; *p; p++)
        chars += (*p & 0xC0) != 0x80 ? (*p >= 0xF0 ? 2 : 1) : 0;
    if (chars + 1 > cch) return chars + 1;
    strcpy(longPath, shortPath);
    return chars;
}

intptr_t _lopen(const char *path, int mode)
{
    static const int access_modes[] = { O_RDONLY, O_WRONLY, O_RDWR, O_RDONLY };
    return open(path, access_modes[mode & 3]);
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

/* Mono's FileStream takes only descriptors that Mono opened itself. So Mono opens /dev/null
 * (System.IO.MonoIO.Open, through its embedding API) and the caller puts the pipe there. */
static int mono_descriptor(void)
{
    static void *method;
    void *(*corlib)(void) = dlsym(RTLD_DEFAULT, "mono_get_corlib");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*desc_new)(const char *, int) = dlsym(RTLD_DEFAULT, "mono_method_desc_new");
    void *(*search)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_class");
    void *(*domain)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*string_new)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_string_new");
    void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *(*unbox)(void *) = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    int mode = 3 /* Open */, rw = 3 /* ReadWrite */, share = 3 /* ReadWrite */, options = 0, error = 0;
    void *exc = NULL, *res;
    if (!corlib || !class_from_name || !desc_new || !search || !domain || !string_new || !invoke || !unbox)
        return errno = ENOSYS, -1;
    if (!method)
        method = search(desc_new("System.IO.MonoIO:Open(string,System.IO.FileMode,System.IO.FileAccess,"
                                 "System.IO.FileShare,System.IO.FileOptions,System.IO.MonoIOError&)", 1),
                        class_from_name(corlib(), "System.IO", "MonoIO"));
    if (!method) return errno = ENOSYS, -1;
    void *args[] = { string_new(domain(), "/dev/null"), &mode, &rw, &share, &options, &error };
    res = invoke(method, NULL, args, &exc);
    return exc || !res ? -1 : (int)*(intptr_t *)unbox(res);
}

/* Opens \\.\pipe\NAME: Mono's NamedPipeServerStream listens on the socket $TMPDIR/CoreFxPipe_NAME. */
intptr_t CreateFile(const char *name, uint32_t access, uint32_t share, void *security, uint32_t disposition,
                    uint32_t flags, void *template_file)
{
    static const char prefix[] = "\\\\.\\pipe\\";
    const char *tmp = getenv("TMPDIR");
    struct sockaddr_un addr = { .sun_family = AF_UNIX };
    int fd, slot = -1;
    if (strncmp(name, prefix, sizeof prefix - 1) != 0) return errno = ENOENT, -1;
    if (!tmp || !*tmp) tmp = "/tmp";
    snprintf(addr.sun_path, sizeof addr.sun_path, "%s%sCoreFxPipe_%s", tmp,
             tmp[strlen(tmp) - 1] == '/' ? "" : "/", name + sizeof prefix - 1);
    if ((fd = socket(AF_UNIX, SOCK_STREAM, 0)) < 0) return -1;
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) == 0 && (slot = mono_descriptor()) >= 0)
        dup2(fd, slot);
    int saved = errno;
    close(fd);
    errno = saved;
    return slot;
}

/* Frees no memory here: the kernel manages a process's resident set itself. */
int SetProcessWorkingSetSize(intptr_t process, int min_size, int max_size) { return 1; }

/* ---- user32: Mono's window handles are no Windows windows ---- */

intptr_t SendMessage(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
int ReleaseCapture(void) { return 1; }
int FlashWindowEx(void *info) { return 0; }
int FlashWindow(intptr_t hwnd, int invert) { return 0; }
int ShowScrollBar(intptr_t hwnd, int bar, int show) { return 0; }
intptr_t GetActiveWindow(void) { return 0; }
intptr_t SetActiveWindow(intptr_t hwnd) { return 0; }
intptr_t FindWindow(const char *class_name, const char *window_name) { return 0; }
intptr_t SetParent(int child, int new_parent) { return 0; }
int SetWindowPos(int hwnd, int after, int x, int y, int cx, int cy, uint32_t flags) { return 0; }
int MoveWindow(int hwnd, int x, int y, int width, int height, int repaint) { return 0; }
int DrawMenuBar(int hwnd) { return 0; }
int GetMenuItemCount(int menu) { return -1; }
intptr_t GetSystemMenu(int hwnd, int revert) { return 0; }
int RemoveMenu(int menu, int position, int flags) { return 0; }

/* ---- shell32: no shell caches item state here ---- */

void SHChangeNotify(uint32_t event_id, uint32_t flags, void *item1, void *item2) {}
