/*
 * 替身：Windows 外壳 shell32.dll 中 SHFileOperationW 的替代品，由构建以 gcc 编译为 libshell32.so，
 * 放在声明 DllImport 的程序集旁边，供 Mono 加载。
 * 只实现 FO_DELETE：把 pFrom 中的每个路径（UTF-16，以两个 NUL 结束的列表）移入桌面回收站
 * （$XDG_DATA_HOME/Trash，默认 ~/.local/share/Trash），在 info/ 中写下原路径与删除时间。
 * 全部移入时返回 0；有文件无法移入时返回该文件的 errno（非 0）。
 */
#include <errno.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define FO_DELETE 3

typedef struct {
    void *hwnd;
    unsigned int wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    unsigned short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* 把以 NUL 结束的 UTF-16 字符串转换为 UTF-8，返回所用的 UTF-16 单元数（不含 NUL）。 */
static size_t utf16_to_utf8(const uint16_t *s, char *out, size_t cap)
{
    size_t i = 0, n = 0;
    for (; s[i] && n + 5 < cap; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            out[n++] = (char)c;
        else if (c < 0x800) {
            out[n++] = (char)(0xC0 | c >> 6);
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[n++] = (char)(0xE0 | c >> 12);
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xF0 | c >> 18);
            out[n++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
    while (s[i])
        i++;
    return i;
}

/* 把一个文件移入回收站，成功时返回 0，否则返回 errno。 */
static int move_to_trash(const char *path)
{
    char trash[PATH_MAX], full[PATH_MAX], target[PATH_MAX + 32], info[PATH_MAX + 64], name[NAME_MAX + 16];
    const char *data = getenv("XDG_DATA_HOME"), *base;
    struct stat st;
    int i;
    FILE *f;

    if (!realpath(path, full))
        return errno;
    if (data && *data)
        snprintf(trash, sizeof trash, "%s/Trash", data);
    else
        snprintf(trash, sizeof trash, "%s/.local/share/Trash", getenv("HOME"));
    snprintf(target, sizeof target, "%s/files", trash);
    snprintf(info, sizeof info, "%s/info", trash);
    mkdir(trash, 0700);
    mkdir(target, 0700);
    mkdir(info, 0700);

    base = strrchr(full, '/') + 1;
    snprintf(name, sizeof name, "%s", base);
    for (i = 1;; i++) {
        snprintf(target, sizeof target, "%s/files/%s", trash, name);
        if (lstat(target, &st) != 0)
            break;
        snprintf(name, sizeof name, "%s.%d", base, i);
    }
    if (rename(full, target) != 0)
        return errno;

    snprintf(info, sizeof info, "%s/info/%s.trashinfo", trash, name);
    if ((f = fopen(info, "w")) != NULL) {
        time_t now = time(NULL);
        char date[32];
        const unsigned char *p;
        strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
        fputs("[Trash Info]\nPath=", f);
        for (p = (const unsigned char *)full; *p; p++)
            if (strchr("/-_.~", *p) || (*p >= '0' && *p <= '9') || ((*p | 0x20) >= 'a' && (*p | 0x20) <= 'z'))
                fputc(*p, f);
            else
                fprintf(f, "%%%02X", *p);
        fprintf(f, "\nDeletionDate=%s\n", date);
        fclose(f);
    }
    return 0;
}

int SHFileOperationW(SHFILEOPSTRUCTW *op)
{
    char path[PATH_MAX * 4];
    const uint16_t *p;
    int result = 0, r;

    if (op->wFunc != FO_DELETE)
        return ENOSYS;
    for (p = op->pFrom; *p; p++) {
        p += utf16_to_utf8(p, path, sizeof path);
        if ((r = move_to_trash(path)) != 0) {
            result = r;
            op->fAnyOperationsAborted = 1;
        }
    }
    return result;
}
