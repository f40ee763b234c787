/*
 * First page of character creation, where the class is chosen. Each class button raises
 * onClassChanged with one CharacterClass, Next raises onNext, and Back only logs. The constructor
 * calls Class1, which reaches only handlers that are already attached at that point.
 */
using View;
using System;
using Model;

namespace ViewModel
{
    [ViewModelAttribute(typeof(Page0View))]
	public class Page0VM: BaseVM 
	{
        public class Parameters
        {
        }

        public Page0VM(VMBundle parameterBundle = null) : base()
        {
            if (parameterBundle != null)
                UpdateContent(parameterBundle.Read<Parameters>());

            // Selects the first class as the default; subscribers added after construction do not
            // receive this event.
            Class1();
        }


        void DefaultCallback(bool pStatus)
        {
            UnityEngine.Debug.LogWarning("DefaultCallback");
        }

        public event Action onNext;
        /// <summary>
        /// The button mapping is Class1 to Ranger, Class2 to Speeder, Class3 to Tank and Class4 to
        /// Battleship.
        /// </summary>
        public event Action<CharacterClass> onClassChanged;

        public void Back()
        {
            UnityEngine.Debug.Log("Back Clicked");
        }

        /// <summary>
        /// Forwards to onNext; nothing happens when there are no subscribers.
        /// </summary>
        public void Next()
        {
            UnityEngine.Debug.Log("Next Clicked");
            if (onNext != null)
                onNext();
        }

        public void Class1()
        {
            UnityEngine.Debug.Log("Class Frigate Clicked");
            if (onClassChanged != null)
                onClassChanged(Model.CharacterClass.Ranger);
        }

        public void Class2()
        {
            UnityEngine.Debug.Log("Class Destoyer Clicked");
            if (onClassChanged != null)
                onClassChanged(Model.CharacterClass.Speeder);
        }

        public void Class3()
        {
            UnityEngine.Debug.Log("Class Corvette Clicked");
            if (onClassChanged != null)
                onClassChanged(Model.CharacterClass.Tank);
        }

        public void Class4()
        {
            UnityEngine.Debug.Log("Class BattleCruiser Clicked");
            if (onClassChanged != null)
                onClassChanged(Model.CharacterClass.Battleship);
        }



        /// <summary>
        /// changes page content
        /// </summary>
        public void UpdateContent(Parameters parameters)
        {
          
        }



    }
}
