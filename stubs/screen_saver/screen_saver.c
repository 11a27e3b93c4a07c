/*
 * Stand-in for screen_saver.dll, the native screen recorder that VideoCaptureTool.VideoModule
 * imports. It records nothing: RtmpScreen_Start opens the file named by the base file name given
 * to RtmpScreen_Create plus the extension of the chosen type (.mp4, .flv or .avi) and writes one
 * line with the capture parameters; RtmpScreen_Stop and RtmpScreen_Delete close it. No audio or
 * video devices are reported. Built with gcc as libscreen_saver.so, the name Mono looks for.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char path[4096];
    FILE *file;
    int paused;
} Recorder;

void RtmpScreen_Enviroment_Init(void) {}

void RtmpScreen_Enviroment_Clean(void) {}

void GetDeviceCount(int *aDeviceCount, int *vDeviceCount)
{
    *aDeviceCount = 0;
    *vDeviceCount = 0;
}

/* The marshaller frees a returned string, so each answer is a fresh copy. */
char *GetAudioDeviceName(int aDeviceIndex) { return strdup(""); }

char *GetVideoDeviceName(int vDeviceIndex) { return strdup(""); }

int GetDeviceResolutionCount(int vDeviceIndex) { return 0; }

void GetDeviceResolutions(int vDeviceIndex, int *deviceWidths, int *deviceHeights) {}

void *RtmpScreen_Create(int isMp4, int isFlv, int isAvi, const char *baseFileName)
{
    Recorder *recorder = calloc(1, sizeof(Recorder));
    const char *ext = isMp4 ? ".mp4" : isFlv ? ".flv" : isAvi ? ".avi" : "";
    snprintf(recorder->path, sizeof(recorder->path), "%s%s", baseFileName ? baseFileName : "", ext);
    return recorder;
}

void RtmpScreen_Start(Recorder *recorder, int audioIndex, int samRate, int channel,
                      int cropX, int cropY, int cropWidth, int cropHeight, int fps, int bitrate,
                      int videoIndex, int camX, int camY, int camWidth, int camHeight)
{
    if (recorder == NULL)
        return;
    recorder->paused = 0;
    if (recorder->file == NULL) {
        recorder->file = fopen(recorder->path, "wb");
        if (recorder->file != NULL)
            fprintf(recorder->file, "stand-in recording audio=%d crop=%d,%d,%d,%d fps=%d bitrate=%d\n",
                    audioIndex, cropX, cropY, cropWidth, cropHeight, fps, bitrate);
    }
}

void RtmpScreen_Pause(Recorder *recorder)
{
    if (recorder != NULL)
        recorder->paused = 1;
}

void RtmpScreen_Stop(Recorder *recorder)
{
    if (recorder != NULL && recorder->file != NULL) {
        fclose(recorder->file);
        recorder->file = NULL;
    }
}

void RtmpScreen_Delete(Recorder *recorder)
{
    RtmpScreen_Stop(recorder);
    free(recorder);
}

void RtmpScreen_PreviewWindow(Recorder *recorder, long long owner, int width, int height) {}

void RtmpScreen_SetCapWebcam(Recorder *recorder, int isCapWebcam) {}

void RtmpScreen_SetWebcamPosition(Recorder *recorder, int x, int y) {}

void RtmpScreen_SetWebcamTransparent(Recorder *recorder, int transPercent) {}
