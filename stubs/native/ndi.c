/*
 * Stand-in for the NDI runtime "Processing.NDI.Lib.x64.dll" (NDI SDK, video over IP), which no
 * package registry serves. It exports the NDIlib_* entry points that the suite's DllImports name
 * (005_BrineTra/src/NDIlib.cs, 009_QUARILIXHostCompanion/src/NDIlib.cs, the NDIlib in
 * 007_JalteTec/src/BrineTra/CompositePreviewControl.cs, stubs/NewTek.NDI) and no other.
 * Mono reaches it through a dllmap (README, "Stand-ins").
 *
 * Instead of a network, the senders and receivers meet in one folder: $NDI_STANDIN_DIR, or
 * /tmp/ndi-standin when that is not set (created when needed).
 * - A sender is the file "<HOST (name)>.ndi" ('/' in the name becomes '_'). It is written at
 *   send_create (no frame yet) and at every video frame, whole, to a temporary file that is then
 *   renamed over it, so a reader always sees one complete frame. send_destroy removes it.
 * - A finder lists the ".ndi" files whose sending process still runs, under the names inside them.
 * - A receiver connected to a source keeps the empty file "<HOST (name)>.ndi.<pid>.<n>.conn" while
 *   it lives; send_get_no_connections counts those of live processes. recv_capture_v2 returns the
 *   sender's latest frame once (a new frame number), converted to the colour format asked for.
 * - A sender's last AUDIO_RING audio frames are kept the same way in "<HOST (name)>.ndi.audio",
 *   oldest first, each as frame number, sample_rate, no_channels, no_samples (4-byte fields), then
 *   the planar float samples; a receiver returns each frame newer than its last one once, in
 *   order. Metadata is taken and dropped, and never received.
 *
 * File format of "<HOST (name)>.ndi" (native byte order, 4-byte fields):
 *   offset  0  "NDIS"
 *           4  process id of the sender
 *           8  frame number: 0 before the first frame, then 1, 2, ...
 *          12  xres, 16 yres, 20 FourCC, 24 frame_rate_N, 28 frame_rate_D,
 *          32  picture_aspect_ratio (float), 36 frame_format_type, 40 line_stride_in_bytes,
 *          44  size in bytes of the pixel data
 *          48  the full NDI name "HOST (name)", UTF-8, NUL-padded to 256 bytes
 *         304  the pixel data as sent (for UYVA: the UYVY lines, then the alpha plane)
 *
 * The structs follow the SDK's layout: its bool fields are one byte.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

#define NAME_SIZE 256
#define HEADER_SIZE (48 + NAME_SIZE)
#define AUDIO_RING 8

#define FOURCC(a, b, c, d) ((uint32_t)(a) | ((uint32_t)(b) << 8) | ((uint32_t)(c) << 16) | ((uint32_t)(d) << 24))
#define FOURCC_UYVY FOURCC('U', 'Y', 'V', 'Y')
#define FOURCC_UYVA FOURCC('U', 'Y', 'V', 'A')
#define FOURCC_BGRA FOURCC('B', 'G', 'R', 'A')
#define FOURCC_BGRX FOURCC('B', 'G', 'R', 'X')
#define FOURCC_RGBA FOURCC('R', 'G', 'B', 'A')
#define FOURCC_RGBX FOURCC('R', 'G', 'B', 'X')

enum { frame_type_none = 0, frame_type_video = 1 };
enum { color_BGRX_BGRA = 0, color_UYVY_BGRA = 1, color_RGBX_RGBA = 2, color_UYVY_RGBA = 3, color_fastest = 100 };

typedef struct { const char *p_ndi_name; const char *p_url_address; } NDIlib_source_t;
typedef struct { uint8_t show_local_sources; const char *p_groups; const char *p_extra_ips; } NDIlib_find_create_t;
typedef struct { const char *p_ndi_name; const char *p_groups; uint8_t clock_video; uint8_t clock_audio; } NDIlib_send_create_t;
typedef struct {
    NDIlib_source_t source_to_connect_to;
    int32_t color_format;
    int32_t bandwidth;
    uint8_t allow_video_fields;
    const char *p_ndi_recv_name;
} NDIlib_recv_create_v3_t;
typedef struct {
    int32_t xres, yres;
    uint32_t FourCC;
    int32_t frame_rate_N, frame_rate_D;
    float picture_aspect_ratio;
    int32_t frame_format_type;
    int64_t timecode;
    uint8_t *p_data;
    int32_t line_stride_in_bytes;
    const char *p_metadata;
    int64_t timestamp;
} NDIlib_video_frame_v2_t;
typedef struct {
    int32_t sample_rate, no_channels, no_samples;
    int64_t timecode;
    float *p_data;
    int32_t channel_stride_in_bytes;
    const char *p_metadata;
    int64_t timestamp;
} NDIlib_audio_frame_v2_t;
typedef struct { int32_t length; int64_t timecode; char *p_data; } NDIlib_metadata_frame_t;

typedef struct {
    char name[NAME_SIZE];
    char path[PATH_MAX];
    int clock_video;
    uint32_t frame_no;
    uint32_t audio_no;
    struct { int32_t header[4]; float *data; } audio[AUDIO_RING];
    struct timespec next_due;
} sender_t;

typedef struct {
    char path[PATH_MAX];      /* the source's .ndi file, empty while not connected */
    char conn_path[PATH_MAX];
    int color_format;
    uint32_t last_frame_no;
    uint32_t last_audio_no;
} receiver_t;

typedef struct {
    NDIlib_source_t *sources;
    char **names;
    uint32_t count;
    char *last_list;          /* the names last returned, joined, for find_wait_for_sources */
} finder_t;

static const char *standin_dir(void)
{
    const char *dir = getenv("NDI_STANDIN_DIR");
    if (dir == NULL || dir[0] == '\0') dir = "/tmp/ndi-standin";
    mkdir(dir, 0777);
    return dir;
}

static void file_path(char *out, const char *full_name)
{
    char safe[NAME_SIZE];
    snprintf(safe, sizeof safe, "%s", full_name);
    for (char *c = safe; *c; c++) if (*c == '/') *c = '_';
    snprintf(out, PATH_MAX, "%s/%s.ndi", standin_dir(), safe);
}

static int process_alive(int32_t pid)
{
    return pid > 0 && (kill(pid, 0) == 0 || errno == EPERM);
}

static void sleep_ms(long ms)
{
    struct timespec ts = { ms / 1000, (ms % 1000) * 1000000L };
    nanosleep(&ts, NULL);
}

static long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

/* Reads the header of a sender file; 1 when it is one. */
static int read_header(FILE *f, int32_t header[12], char name[NAME_SIZE])
{
    if (fread(header, 4, 12, f) != 12 || memcmp(header, "NDIS", 4) != 0) return 0;
    if (fread(name, 1, NAME_SIZE, f) != NAME_SIZE) return 0;
    name[NAME_SIZE - 1] = '\0';
    return 1;
}

static void write_sender_file(sender_t *s, const NDIlib_video_frame_v2_t *frame, size_t size)
{
    char tmp[PATH_MAX + 32];
    snprintf(tmp, sizeof tmp, "%s.%d.tmp", s->path, (int)getpid());
    FILE *f = fopen(tmp, "wb");
    if (f == NULL) return;
    int32_t header[12] = { 0 };
    memcpy(&header[0], "NDIS", 4);
    header[1] = (int32_t)getpid();
    header[2] = (int32_t)s->frame_no;
    if (frame != NULL)
    {
        header[3] = frame->xres;
        header[4] = frame->yres;
        header[5] = (int32_t)frame->FourCC;
        header[6] = frame->frame_rate_N;
        header[7] = frame->frame_rate_D;
        memcpy(&header[8], &frame->picture_aspect_ratio, 4);
        header[9] = frame->frame_format_type;
        header[10] = frame->line_stride_in_bytes;
        header[11] = (int32_t)size;
    }
    char name[NAME_SIZE] = { 0 };
    snprintf(name, sizeof name, "%s", s->name);
    int ok = fwrite(header, 4, 12, f) == 12 && fwrite(name, 1, NAME_SIZE, f) == NAME_SIZE;
    if (ok && frame != NULL && size > 0) ok = fwrite(frame->p_data, 1, size, f) == size;
    if (fclose(f) == 0 && ok) rename(tmp, s->path);
    else unlink(tmp);
}

EXPORT int32_t NDIlib_initialize(void)
{
    return 1;
}

EXPORT void NDIlib_destroy(void)
{
}

/* ---- senders ---- */

EXPORT void *NDIlib_send_create(const NDIlib_send_create_t *settings)
{
    if (settings == NULL || settings->p_ndi_name == NULL || settings->p_ndi_name[0] == '\0') return NULL;
    sender_t *s = calloc(1, sizeof *s);
    char host[HOST_NAME_MAX + 1] = "LOCALHOST";
    gethostname(host, sizeof host);
    host[HOST_NAME_MAX] = '\0';
    for (char *c = host; *c; c++) *c = (char)toupper((unsigned char)*c);
    snprintf(s->name, sizeof s->name, "%s (%s)", host, settings->p_ndi_name);
    file_path(s->path, s->name);
    s->clock_video = settings->clock_video;
    write_sender_file(s, NULL, 0);
    return s;
}

EXPORT void NDIlib_send_destroy(void *instance)
{
    sender_t *s = instance;
    if (s == NULL) return;
    char audio_path[PATH_MAX + 8];
    snprintf(audio_path, sizeof audio_path, "%s.audio", s->path);
    unlink(audio_path);
    unlink(s->path);
    for (int i = 0; i < AUDIO_RING; i++) free(s->audio[i].data);
    free(s);
}

static size_t frame_size(const NDIlib_video_frame_v2_t *frame, int32_t *stride)
{
    int uyv = frame->FourCC == FOURCC_UYVY || frame->FourCC == FOURCC_UYVA;
    *stride = frame->line_stride_in_bytes > 0 ? frame->line_stride_in_bytes : frame->xres * (uyv ? 2 : 4);
    size_t size = (size_t)*stride * (size_t)frame->yres;
    if (frame->FourCC == FOURCC_UYVA) size += (size_t)frame->xres * (size_t)frame->yres;
    return size;
}

EXPORT void NDIlib_send_send_video_v2(void *instance, const NDIlib_video_frame_v2_t *frame)
{
    sender_t *s = instance;
    if (s == NULL || frame == NULL || frame->p_data == NULL || frame->xres <= 0 || frame->yres <= 0) return;

    /* clock_video: frames leave at their frame rate, as with the real runtime */
    if (s->clock_video && frame->frame_rate_N > 0 && frame->frame_rate_D > 0)
    {
        struct timespec now;
        clock_gettime(CLOCK_MONOTONIC, &now);
        if (s->next_due.tv_sec != 0 && (now.tv_sec < s->next_due.tv_sec || (now.tv_sec == s->next_due.tv_sec && now.tv_nsec < s->next_due.tv_nsec)))
        {
            clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &s->next_due, NULL);
            now = s->next_due;
        }
        long long period = 1000000000LL * frame->frame_rate_D / frame->frame_rate_N;
        long long due = (long long)now.tv_nsec + period;
        s->next_due.tv_sec = now.tv_sec + (time_t)(due / 1000000000LL);
        s->next_due.tv_nsec = (long)(due % 1000000000LL);
    }

    NDIlib_video_frame_v2_t copy = *frame;
    size_t size = frame_size(frame, &copy.line_stride_in_bytes);
    s->frame_no++;
    if (s->frame_no == 0) s->frame_no = 1;
    write_sender_file(s, &copy, size);
}

EXPORT void NDIlib_send_send_audio_v2(void *instance, const NDIlib_audio_frame_v2_t *frame)
{
    sender_t *s = instance;
    if (s == NULL || frame == NULL || frame->p_data == NULL || frame->no_channels <= 0 || frame->no_samples <= 0) return;
    char path[PATH_MAX + 8], tmp[PATH_MAX + 40];
    snprintf(path, sizeof path, "%s.audio", s->path);
    snprintf(tmp, sizeof tmp, "%s.%d.tmp", path, (int)getpid());
    if (++s->audio_no == 0) s->audio_no = 1;
    int32_t stride = frame->channel_stride_in_bytes > 0 ? frame->channel_stride_in_bytes : frame->no_samples * 4;
    size_t count = (size_t)frame->no_channels * frame->no_samples;
    int newest = (int)(s->audio_no % AUDIO_RING);
    free(s->audio[newest].data);
    s->audio[newest].data = malloc(count * 4);
    for (int32_t c = 0; c < frame->no_channels; c++)
        memcpy(s->audio[newest].data + (size_t)c * frame->no_samples, (const char *)frame->p_data + (size_t)c * stride, (size_t)frame->no_samples * 4);
    int32_t header[4] = { (int32_t)s->audio_no, frame->sample_rate, frame->no_channels, frame->no_samples };
    memcpy(s->audio[newest].header, header, sizeof header);
    FILE *f = fopen(tmp, "wb");
    if (f == NULL) return;
    int ok = 1;
    for (int i = 1; ok && i <= AUDIO_RING; i++)
    {
        int slot = (newest + i) % AUDIO_RING;
        if (s->audio[slot].data == NULL) continue;
        ok = fwrite(s->audio[slot].header, 4, 4, f) == 4
            && fwrite(s->audio[slot].data, 4, (size_t)s->audio[slot].header[2] * s->audio[slot].header[3], f) == (size_t)s->audio[slot].header[2] * s->audio[slot].header[3];
    }
    if (fclose(f) == 0 && ok) rename(tmp, path);
    else unlink(tmp);
}

/* The sender's oldest kept audio frame newer than this receiver's last; 1 when one was returned. */
static int capture_audio(receiver_t *r, NDIlib_audio_frame_v2_t *audio)
{
    char path[PATH_MAX + 8];
    snprintf(path, sizeof path, "%s.audio", r->path);
    FILE *f = fopen(path, "rb");
    if (f == NULL) return 0;
    int32_t h[4];
    float *data = NULL;
    int ok = 0;
    while (!ok && fread(h, 4, 4, f) == 4 && h[2] > 0 && h[3] > 0)
    {
        size_t count = (size_t)h[2] * h[3];
        /* newer: after the last one returned, or any frame after the sender restarted numbering */
        if ((uint32_t)h[0] <= r->last_audio_no && r->last_audio_no - (uint32_t)h[0] < 1000) { if (fseek(f, (long)(count * 4), SEEK_CUR) != 0) break; continue; }
        data = malloc(count * 4);
        ok = fread(data, 4, count, f) == count;
        if (!ok) break;
    }
    fclose(f);
    if (!ok) { free(data); return 0; }
    r->last_audio_no = (uint32_t)h[0];
    memset(audio, 0, sizeof *audio);
    audio->sample_rate = h[1];
    audio->no_channels = h[2];
    audio->no_samples = h[3];
    audio->timecode = INT64_MAX;
    audio->timestamp = INT64_MAX;
    audio->p_data = data;
    audio->channel_stride_in_bytes = h[3] * 4;
    return 1;
}

static int count_connections(const sender_t *s)
{
    const char *dir = standin_dir();
    const char *base = strrchr(s->path, '/') + 1;
    size_t base_len = strlen(base);
    int count = 0;
    DIR *d = opendir(dir);
    if (d == NULL) return 0;
    struct dirent *e;
    while ((e = readdir(d)) != NULL)
    {
        size_t len = strlen(e->d_name);
        if (len <= base_len + 5 || strncmp(e->d_name, base, base_len) != 0 || e->d_name[base_len] != '.'
            || strcmp(e->d_name + len - 5, ".conn") != 0) continue;
        int pid = atoi(e->d_name + base_len + 1);
        if (process_alive(pid)) count++;
        else
        {
            char stale[PATH_MAX + NAME_SIZE];
            snprintf(stale, sizeof stale, "%s/%s", dir, e->d_name);
            unlink(stale);
        }
    }
    closedir(d);
    return count;
}

EXPORT int32_t NDIlib_send_get_no_connections(void *instance, int32_t timeout_ms)
{
    sender_t *s = instance;
    if (s == NULL) return 0;
    long deadline = now_ms() + (timeout_ms > 0 ? timeout_ms : 0);
    for (;;)
    {
        int count = count_connections(s);
        if (count > 0 || now_ms() >= deadline) return count;
        sleep_ms(10);
    }
}

/* ---- finders ---- */

EXPORT void *NDIlib_find_create_v2(const NDIlib_find_create_t *settings)
{
    /* Every sender in the folder is listed: the folder stands for the network, so
       show_local_sources, groups and extra IPs select nothing here. */
    (void)settings;
    return calloc(1, sizeof(finder_t));
}

static void free_sources(finder_t *f)
{
    for (uint32_t i = 0; i < f->count; i++) free(f->names[i]);
    free(f->names);
    free(f->sources);
    f->names = NULL;
    f->sources = NULL;
    f->count = 0;
}

EXPORT void NDIlib_find_destroy(void *instance)
{
    finder_t *f = instance;
    if (f == NULL) return;
    free_sources(f);
    free(f->last_list);
    free(f);
}

/* The names of the live senders, each followed by '\n'; the count goes to *count. */
static char *scan_sources(uint32_t *count)
{
    const char *dir = standin_dir();
    size_t cap = 256, len = 0;
    char *list = malloc(cap);
    list[0] = '\0';
    *count = 0;
    DIR *d = opendir(dir);
    if (d == NULL) return list;
    struct dirent *e;
    while ((e = readdir(d)) != NULL)
    {
        size_t n = strlen(e->d_name);
        if (n < 5 || strcmp(e->d_name + n - 4, ".ndi") != 0) continue;
        char path[PATH_MAX + NAME_SIZE];
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        FILE *fp = fopen(path, "rb");
        if (fp == NULL) continue;
        int32_t header[12];
        char name[NAME_SIZE];
        int ok = read_header(fp, header, name);
        fclose(fp);
        if (!ok || !process_alive(header[1])) continue;
        size_t need = strlen(name) + 2;
        if (len + need > cap) { cap = (len + need) * 2; list = realloc(list, cap); }
        memcpy(list + len, name, need - 2);
        len += need - 2;
        list[len++] = '\n';
        list[len] = '\0';
        (*count)++;
    }
    closedir(d);
    return list;
}

EXPORT const NDIlib_source_t *NDIlib_find_get_current_sources(void *instance, uint32_t *no_sources)
{
    finder_t *f = instance;
    if (f == NULL) { if (no_sources) *no_sources = 0; return NULL; }
    free_sources(f);
    uint32_t count;
    char *list = scan_sources(&count);
    f->sources = calloc(count + 1, sizeof(NDIlib_source_t));
    f->names = calloc(count + 1, sizeof(char *));
    char *line = list;
    for (uint32_t i = 0; i < count; i++)
    {
        char *end = strchr(line, '\n');
        f->names[i] = strndup(line, (size_t)(end - line));
        f->sources[i].p_ndi_name = f->names[i];
        line = end + 1;
    }
    f->count = count;
    free(f->last_list);
    f->last_list = list;
    if (no_sources) *no_sources = count;
    return f->sources;
}

/* True once the list differs from the one last returned, false when the timeout passes first. */
EXPORT int32_t NDIlib_find_wait_for_sources(void *instance, uint32_t timeout_ms)
{
    finder_t *f = instance;
    if (f == NULL) return 0;
    long deadline = now_ms() + timeout_ms;
    for (;;)
    {
        uint32_t count;
        char *list = scan_sources(&count);
        int changed = strcmp(list, f->last_list ? f->last_list : "") != 0;
        free(list);
        if (changed) return 1;
        if (now_ms() >= deadline) return 0;
        sleep_ms(50);
    }
}

/* ---- receivers ---- */

static void recv_disconnect(receiver_t *r)
{
    if (r->conn_path[0] != '\0') unlink(r->conn_path);
    r->conn_path[0] = '\0';
    r->path[0] = '\0';
}

EXPORT void NDIlib_recv_connect(void *instance, const NDIlib_source_t *source)
{
    static int counter;
    receiver_t *r = instance;
    if (r == NULL) return;
    recv_disconnect(r);
    if (source == NULL || source->p_ndi_name == NULL || source->p_ndi_name[0] == '\0') return;
    file_path(r->path, source->p_ndi_name);
    snprintf(r->conn_path, sizeof r->conn_path, "%.*s.%d.%d.conn", PATH_MAX - 40, r->path, (int)getpid(),
             __atomic_add_fetch(&counter, 1, __ATOMIC_SEQ_CST));
    FILE *f = fopen(r->conn_path, "wb");
    if (f != NULL) fclose(f);
    r->last_frame_no = 0;
    r->last_audio_no = 0;
}

EXPORT void *NDIlib_recv_create_v3(const NDIlib_recv_create_v3_t *settings)
{
    receiver_t *r = calloc(1, sizeof *r);
    r->color_format = settings ? settings->color_format : color_UYVY_BGRA;
    if (settings != NULL) NDIlib_recv_connect(r, &settings->source_to_connect_to);
    return r;
}

EXPORT void NDIlib_recv_destroy(void *instance)
{
    receiver_t *r = instance;
    if (r == NULL) return;
    recv_disconnect(r);
    free(r);
}

static uint8_t clamp255(int v)
{
    return (uint8_t)(v < 0 ? 0 : v > 255 ? 255 : v);
}

/* UYVY (or UYVA) to 4-byte pixels, BT.709; rgba puts red first. */
static void convert_uyvy(const uint8_t *src, int32_t stride, int32_t xres, int32_t yres, const uint8_t *alpha, int rgba, uint8_t *dst)
{
    for (int32_t y = 0; y < yres; y++)
    {
        const uint8_t *line = src + (size_t)y * stride;
        uint8_t *out = dst + (size_t)y * xres * 4;
        for (int32_t x = 0; x < xres; x++)
        {
            const uint8_t *pair = line + (x / 2) * 4;
            int c = 298 * (pair[x % 2 ? 3 : 1] - 16), d = pair[0] - 128, e = pair[2] - 128;
            uint8_t r = clamp255((c + 459 * e + 128) >> 8);
            uint8_t g = clamp255((c - 55 * d - 136 * e + 128) >> 8);
            uint8_t b = clamp255((c + 541 * d + 128) >> 8);
            out[x * 4 + 0] = rgba ? r : b;
            out[x * 4 + 1] = g;
            out[x * 4 + 2] = rgba ? b : r;
            out[x * 4 + 3] = alpha ? alpha[(size_t)y * xres + x] : 255;
        }
    }
}

EXPORT int32_t NDIlib_recv_capture_v2(void *instance, NDIlib_video_frame_v2_t *video, NDIlib_audio_frame_v2_t *audio,
                                      NDIlib_metadata_frame_t *metadata, uint32_t timeout_ms)
{
    (void)metadata; /* no metadata ever arrives */
    receiver_t *r = instance;
    long deadline = now_ms() + timeout_ms;
    for (;;)
    {
        if (r != NULL && audio != NULL && r->path[0] != '\0' && capture_audio(r, audio)) return 2; /* frame_type_audio */
        if (r != NULL && video != NULL && r->path[0] != '\0')
        {
            FILE *f = fopen(r->path, "rb");
            int32_t h[12];
            char name[NAME_SIZE];
            if (f != NULL && read_header(f, h, name) && h[2] != 0 && (uint32_t)h[2] != r->last_frame_no && h[3] > 0 && h[4] > 0)
            {
                uint8_t *data = malloc((size_t)h[11] + 1);
                if (fread(data, 1, (size_t)h[11], f) == (size_t)h[11])
                {
                    fclose(f);
                    r->last_frame_no = (uint32_t)h[2];
                    memset(video, 0, sizeof *video);
                    video->xres = h[3];
                    video->yres = h[4];
                    video->FourCC = (uint32_t)h[5];
                    video->frame_rate_N = h[6];
                    video->frame_rate_D = h[7];
                    memcpy(&video->picture_aspect_ratio, &h[8], 4);
                    video->frame_format_type = h[9];
                    video->line_stride_in_bytes = h[10];
                    video->timecode = INT64_MAX;
                    video->timestamp = INT64_MAX;
                    video->p_data = data;

                    /* the colour format asked for: RGB(A) for the RGBX/BGRX formats, and for
                       frames with alpha unless "fastest"; else the frame as sent */
                    int rgba = r->color_format == color_RGBX_RGBA || r->color_format == color_UYVY_RGBA;
                    uint32_t fcc = video->FourCC;
                    int uyv = fcc == FOURCC_UYVY || fcc == FOURCC_UYVA;
                    int to_rgb = r->color_format != color_fastest
                        && (fcc == FOURCC_UYVA || (fcc == FOURCC_UYVY && (r->color_format == color_BGRX_BGRA || r->color_format == color_RGBX_RGBA)));
                    if (to_rgb && uyv)
                    {
                        uint8_t *converted = malloc((size_t)video->xres * video->yres * 4);
                        const uint8_t *alpha = fcc == FOURCC_UYVA ? data + (size_t)video->line_stride_in_bytes * video->yres : NULL;
                        convert_uyvy(data, video->line_stride_in_bytes, video->xres, video->yres, alpha, rgba, converted);
                        free(data);
                        video->p_data = converted;
                        video->line_stride_in_bytes = video->xres * 4;
                        video->FourCC = rgba ? (alpha ? FOURCC_RGBA : FOURCC_RGBX) : (alpha ? FOURCC_BGRA : FOURCC_BGRX);
                    }
                    else if (!uyv && r->color_format != color_fastest
                             && rgba != (fcc == FOURCC_RGBA || fcc == FOURCC_RGBX))
                    {
                        for (int32_t y = 0; y < video->yres; y++)
                        {
                            uint8_t *p = data + (size_t)y * video->line_stride_in_bytes;
                            for (int32_t x = 0; x < video->xres; x++, p += 4) { uint8_t t = p[0]; p[0] = p[2]; p[2] = t; }
                        }
                        int has_alpha = fcc == FOURCC_BGRA || fcc == FOURCC_RGBA;
                        video->FourCC = rgba ? (has_alpha ? FOURCC_RGBA : FOURCC_RGBX) : (has_alpha ? FOURCC_BGRA : FOURCC_BGRX);
                    }
                    return frame_type_video;
                }
                free(data);
            }
            if (f != NULL) fclose(f);
        }
        long left = deadline - now_ms();
        if (left <= 0) return frame_type_none;
        sleep_ms(left < 5 ? left : 5);
    }
}

EXPORT void NDIlib_recv_free_video_v2(void *instance, NDIlib_video_frame_v2_t *video)
{
    (void)instance;
    if (video == NULL) return;
    free(video->p_data);
    video->p_data = NULL;
}

EXPORT void NDIlib_recv_free_audio_v2(void *instance, NDIlib_audio_frame_v2_t *audio)
{
    (void)instance;
    if (audio == NULL) return;
    free(audio->p_data);
    audio->p_data = NULL;
}

EXPORT void NDIlib_recv_free_metadata(void *instance, NDIlib_metadata_frame_t *metadata)
{
    (void)instance;
    if (metadata == NULL) return;
    free(metadata->p_data);
    metadata->p_data = NULL;
}
