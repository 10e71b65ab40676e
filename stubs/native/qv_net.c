/* Stand-in for the NVR vendor's network SDK (qv_net.dll), which cannot be had here.
 * Login always succeeds, the P2P configuration (set command 306, get command 0x10000132) is kept
 * per host in memory, and a video stream calls its callback with generated frames every 40 ms
 * until it is stopped. The structures have the layout of the program's C# declarations. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct {
    char host[64], username[32], password[32];
    int port;
} qv_login_param_t;

typedef int (*qv_on_stream_t)(unsigned int chn, unsigned int type, void *data, unsigned int length,
                              unsigned long long timestamp, void *info, void *user);

typedef struct {
    qv_on_stream_t callback;
    char host[64], username[32], password[32];
    int port;
    int s32ConnectTimeout;
} qv_video_stream_param_t;

typedef struct {
    int size;
    char param[1024];
    int bSaveFlash;
} p2p_config_t;

#define MAX_HOST 64
static struct { char host[64]; char param[1024]; } configs[MAX_HOST];
static int config_count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int qv_net_default_param(qv_login_param_t *p)
{
    memset(p, 0, sizeof *p);
    strcpy(p->username, "admin");
    strcpy(p->password, "admin");
    p->port = 8200;
    return 0;
}

int qv_net_login(qv_login_param_t *p, int *handle)
{
    (void)p;
    *handle = 1;
    return 0;
}

int qv_net_set_config(qv_login_param_t *login, int cmd, void *data, int size)
{
    p2p_config_t *p2p = data;
    int i;
    if (cmd != 306 || size < (int)sizeof(p2p_config_t))
        return -1;
    pthread_mutex_lock(&lock);
    for (i = 0; i < config_count && strcmp(configs[i].host, login->host) != 0; i++)
        ;
    if (i < MAX_HOST) {
        if (i == config_count)
            config_count++;
        snprintf(configs[i].host, sizeof configs[i].host, "%s", login->host);
        snprintf(configs[i].param, sizeof configs[i].param, "%s", p2p->param);
    }
    pthread_mutex_unlock(&lock);
    return i < MAX_HOST ? 0 : -1;
}

int qv_net_get_config(qv_login_param_t *login, int cmd, void *data, int size)
{
    p2p_config_t *p2p = data;
    int ret = -1;
    if (cmd != 0x10000132 || size < (int)sizeof(p2p_config_t))
        return -1;
    p2p->param[0] = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < config_count; i++)
        if (strcmp(configs[i].host, login->host) == 0) {
            snprintf(p2p->param, sizeof p2p->param, "%s", configs[i].param);
            ret = 0;
        }
    pthread_mutex_unlock(&lock);
    return ret;
}

typedef struct {
    qv_video_stream_param_t param;
    volatile int running;
    pthread_t thread;
} video_context_t;

static void *stream_loop(void *arg)
{
    video_context_t *ctx = arg;
    unsigned char frame[1024];
    unsigned long long ts = 0;
    for (unsigned int n = 0; ctx->running; n++, ts += 40) {
        unsigned int length = 256 + (n % 4) * 128;
        for (unsigned int i = 0; i < length; i++)
            frame[i] = (unsigned char)(n + i);
        ctx->param.callback(0, 1, frame, length, ts, NULL, NULL);
        usleep(40000);
    }
    return NULL;
}

void *qv_net_start_video_stream(qv_video_stream_param_t *p)
{
    video_context_t *ctx = calloc(1, sizeof *ctx);
    if (!ctx || !p->callback) {
        free(ctx);
        return NULL;
    }
    ctx->param = *p;
    ctx->running = 1;
    if (pthread_create(&ctx->thread, NULL, stream_loop, ctx) != 0) {
        free(ctx);
        return NULL;
    }
    return ctx;
}

int qv_net_stop_video_stream(void *handle)
{
    video_context_t *ctx = handle;
    if (!ctx)
        return -1;
    ctx->running = 0;
    pthread_join(ctx->thread, NULL);
    free(ctx);
    return 0;
}
