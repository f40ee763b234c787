/*
 * Holds the audio settings an AudioView is bound to: a track name, fade times, volume, pitch, and
 * play and sfx flags. Create packs its arguments into a Parameters object, writes it into a
 * VMBundle and hands the bundle to BaseVM.CreateViewModel. The constructor reads the same
 * Parameters type back and applies it through UpdateContent. Every setter routes through
 * SetProperty. The fade flag sits outside Parameters and changes only through FadeOut and
 * StopFadeOut.
 */
using UnityEngine;
using Model;
using ViewModel;
using View;
using ZeroFormatter;

namespace ViewModel
{
    /*GENERATE VM*/
    [ViewModel(typeof(AudioView))]
    public class AudioVM : BaseVM
    {
        /// <summary>
        /// Carrier for the values that cross the VMBundle; its fields match the properties one to
        /// one, except fadeOut, which it does not carry.
        /// </summary>
        public class Parameters
        {
            public string bgm; 
            public float fadeInTime;
            public float fadeOutTime;
            public float volume;
            public float pitch;
            public bool play;
            public bool isSfx;
        }

        private string _bgm = string.Empty;
        /// <summary>
        /// bgm, fadeInTime and fadeOutTime have private setters, so code outside this class can
        /// change them only through UpdateContent.
        /// </summary>
        public string bgm
        {
            get
            {
                return _bgm;
            }
            private set
            {
                SetProperty(ref _bgm, value, () => bgm);
            }
        }

        private bool _fadeOut = false;
        public bool fadeOut
        {
            get
            {
                return _fadeOut;
            }
            private set
            {
                SetProperty(ref _fadeOut, value, () => fadeOut);
            }
        }

        private float _fadeInTime = 5f;
        public float fadeInTime
        {
            get
            {
                return _fadeInTime;
            }
            private set
            {
                SetProperty(ref _fadeInTime, value, () => fadeInTime);
            }
        }
        
        private float _fadeOutTime = 2f;
        public float fadeOutTime
        {
            get
            {
                return _fadeOutTime;
            }
            private set
            {
                SetProperty(ref _fadeOutTime, value, () => fadeOutTime);
            }
        }    
        
        private float _volume = 0.8f;
        public float volume
        {
            get
            {
                return _volume;
            }
            set
            {
                SetProperty(ref _volume, value, () => volume);
            }
        }      
        
        private float _pitch = 1f;
        public float pitch
        {
            get
            {
                return _pitch;
            }
            set
            {
                SetProperty(ref _pitch, value, () => pitch);
            }
        }       
        
        private bool _play = true;
        public bool play
        {
            get
            {
                return _play;
            }
            set
            {
                SetProperty(ref _play, value, () => play);
            }
        }
        
        /// <summary>
        /// Without a bundle isSfx starts true, but Create defaults kIsSfx to false, so the two ways
        /// of making this VM differ unless the caller passes the flag.
        /// </summary>
        private bool _isSfx = true;
        public bool isSfx
        {
            get
            {
                return _isSfx;
            }
            set
            {
                SetProperty(ref _isSfx, value, () => isSfx);
            }
        }

        /// <summary>
        /// The defaults match the field initialisers apart from kIsSfx; for example Create(name)
        /// yields fade-in 5, fade-out 2, volume 0.8, pitch 1, play true and isSfx false.
        /// </summary>
        public static AudioVM Create(
            string kBgm,             
            float kFadeInTime = 5f,
            float kFadeOutTime = 2f,
            float kVolume = 0.8f,
            bool kPlay = true,
            bool kIsSfx = false,
            float kPitch = 1f
        )
        {
            var parameterBundle = new VMBundle();
            var parameter = new Parameters
            {
                bgm = kBgm,
                fadeInTime = kFadeInTime,
                fadeOutTime = kFadeOutTime,
                volume = kVolume,
                play = kPlay,
                isSfx = kIsSfx,
                pitch = kPitch,
            };
            parameterBundle.Write(parameter);

            return BaseVM.CreateViewModel<AudioVM>(parameterBundle);
        }

        /// <summary>
        /// With no bundle the field initialisers stand; with one, the Parameters written by Create
        /// are read back, so both sides must use the same type.
        /// </summary>
        public AudioVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

        /// <summary>
        /// Overwrites all seven values at once and leaves fadeOut untouched; a null argument throws
        /// on the first field access.
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
            this.bgm = parameters.bgm;
            this.fadeInTime = parameters.fadeInTime;
            this.fadeOutTime = parameters.fadeOutTime;
            this.volume = parameters.volume;
            this.play = parameters.play;
            this.isSfx = parameters.isSfx;
            this.pitch = parameters.pitch;
        }
        
        /// <summary>
        /// Only sets the flag; nothing in this class reacts to it or reads fadeOutTime.
        /// </summary>
        public void FadeOut()
        {
            fadeOut = true;
        }        
        
        public void StopFadeOut()
        {
            fadeOut = false;
        }
    }
}
