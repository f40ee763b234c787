/*
 * Holds the text for a count badge plus its kind. Setting countI formats the number into count,
 * with anything from 100 up shown as "99+". UpdateContent sets count directly, so countI is not
 * changed when the text comes from Parameters.
 */
using System.Linq.Expressions;
using View;

namespace ViewModel
{
    [ViewModel(typeof(CounterView))]
    public class CounterVM : BaseVM
    {
        #region Parameters
        public class Parameters
        {
            public string count;
            public CounterType counterType;
        }
        #endregion Parameters

        private string _count = "0";
        public string count
        {
            get { return _count; }
            set { SetProperty(ref _count, value, () => count); }
        }
        
        /// <summary>
        /// Stored and exposed for the view; no code in this class chooses behaviour based on it.
        /// </summary>
        public enum CounterType
        {
            Default,
            FriendRequest,
            Equipment,
        }

        private CounterType _counterType;
        public CounterType counterType
        {
            get { return _counterType; }
            set { SetProperty(ref _counterType, value, () => counterType); }
        }

		private int _countI;
		public int countI
		{ 
			get{ return _countI; } 
			// SetProperty runs first, and then the text is rebuilt from the stored field. For
			// example, 7 gives "7", 99 gives "99" and 100 gives "99+".
			set
			{ 
				SetProperty (ref _countI, value, () => countI);
				ChangeCountNumber (_countI);
			}
		}

        public CounterVM(VMBundle parameterBundle = null) : base(null)
        {
            if (parameterBundle != null)
            {
                UpdateContent(parameterBundle.Read<Parameters>());
            }
        }

		/// <summary>
		/// Values below 100 are shown as they are, including negative ones; -3 gives "-3".
		/// </summary>
		private void ChangeCountNumber(int _number)
		{
			if (_number < 100) 
			{
				count = _number.ToString ();
			}
			else
			{
				count = "99+";
			}
		}
			
        #region Update
        public void UpdateContent(Parameters parameters)
        {
            count = parameters.count;
            counterType = parameters.counterType;
        }


        /// <summary>
        /// Builds the model directly with an empty Parameters, so count becomes null rather than
        /// "0" and counterType is Default.
        /// </summary>
        public static CounterVM New()
        {
            VMBundle parameterBundle = new VMBundle();
            Parameters parameters = new Parameters();

            parameterBundle.Write(parameters);

            return new CounterVM(parameterBundle);
        }
        #endregion Update
    }
}
