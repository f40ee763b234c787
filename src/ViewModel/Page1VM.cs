/*
 * Gender page of character creation. Female and Male raise onGenderChanged with the matching
 * Gender, Back raises onPrevious and Next raises onNext. No gender is raised at construction, so a
 * listener gets one only after a button press.
 */
using View;
using System;
using Model;

namespace ViewModel
{
    [ViewModelAttribute(typeof(Page1View))]
	public class Page1VM: BaseVM 
	{
        public class Parameters
        {
        }

        public Page1VM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());
        }

        void DefaultCallback(bool pStatus)
        {
            UnityEngine.Debug.LogWarning("DefaultCallback");
        }
        /// <summary>
        /// Every event is checked for null before it is raised, so a click with no subscribers just
        /// logs.
        /// </summary>
        public event Action onPrevious;
        public event Action onNext;
        public event Action<Gender> onGenderChanged;

        public void Back()
        {
            UnityEngine.Debug.Log("Back Clicked");

            if (onPrevious != null)
                onPrevious();
        }

        public void Next()
        {
            UnityEngine.Debug.Log("Next Clicked");
            if (onNext != null)
                onNext();
        }

        public void Female()
        {
            UnityEngine.Debug.Log("Female Clicked");
            if (onGenderChanged != null)
                onGenderChanged(Gender.Female);
        }

        public void Male()
        {
            UnityEngine.Debug.Log("Male Clicked");
            if (onGenderChanged != null)
                onGenderChanged(Gender.Male);
        }


        /// <summary>
        /// changes page content
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
          
        }



    }
}
