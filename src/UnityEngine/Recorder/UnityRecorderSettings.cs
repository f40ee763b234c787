/*
 * Enums and a struct for recorder settings: recording duration mode, frame rate, image aspect and
 * height, image source, supersampling, session stages and an output image format.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Recorder
{
    public enum DurationMode
    {
        Manual,
        SingleFrame,
        FrameInterval,
        TimeInterval
    }

    /// <summary>
    /// Each rate is its own bit, so rates can be combined: FR_24 | FR_30 = 8 | 64 = 72.
    /// </summary>
    [Flags]
    public enum EFrameRate
    {
        FR_CUSTOM = 1 << 0,
        FR_23 = 1 << 2,
        FR_24 = 1 << 3,
        FR_25 = 1 << 4,
        FR_29 = 1 << 5,
        FR_30 = 1 << 6,
        FR_50 = 1 << 7,
        FR_59 = 1 << 8,
        FR_60 = 1 << 9,
    }

    public enum FrameRateMode
    {
        Variable,
        Constant
    }

    public enum EImageAspect
    {
        x16_9 = 0,
        x16_10 = 1,
        x19_10 = 2,
        x5_4 = 3,
        x4_3 = 4
    }

    /// <summary>
    /// Each value equals the height number in its name, for example x1080p_FHD = 1080; Window is 0.
    /// </summary>
    public enum EImageDimension
    {
        x4320p_8K = 4320,
        x2880p_5K = 2880,
        x2160p_4K = 2160,
        x1440p_QHD = 1440,
        x1080p_FHD = 1080,
        x720p_HD = 720,
        x480p = 480,
        x240p = 240,

        Window = 0
    }

}


namespace UnityEngine.Recorder.Input
{
    
    /// <summary>
    /// Distinct bits, so several sources can be combined in one value.
    /// </summary>
    [Flags]
    public enum EImageSource
    {
        ActiveCameras = 1 << 0,
        SceneView = 1 << 1,
        MainCamera = 1 << 2,
        TaggedCamera = 1 << 3,
        RenderTexture = 1 << 4
    }

    /// <summary>
    /// Each value equals its sample count, a power of two from 1 to 16.
    /// </summary>
    public enum ESuperSamplingCount
    {
        x1 = 1,
        x2 = 2,
        x4 = 4,
        x8 = 8,
        x16 = 16
    }
}

namespace UnityEngine.Recorder
{
    public enum ERecordingSessionStage
    {
        BeginRecording,
        NewFrameStarting,
        NewFrameReady,
        FrameDone,
        EndRecording,
        SessionCreated
    }

    public struct InputGroupFilter
    {
        public string title;
        public List<InputFilter> typesFilter;
    }

    public enum PNGRecordeOutputFormat
    {
        PNG,
        JPEG,
        EXR
    }
}
