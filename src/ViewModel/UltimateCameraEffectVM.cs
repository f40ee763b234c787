/*
 * Holds a target and two flags that prompt UltimateCameraEffectView to play a player-side or
 * enemy-side effect. The setters are private, so the two Animate methods are the only way to
 * change them, and nothing here resets a flag.
 */
using System.Linq.Expressions;
using View;

namespace ViewModel
{
	[ViewModel(typeof(UltimateCameraEffectView))]
	public class UltimateCameraEffectVM : BaseVM
	{

		public class Parameters
		{
			public Parameters()
			{
			}
		}

		#region variable
		private bool _animatePlayerEffect;
		private bool _animateEnemyEffect;
		private BaseVM _target;
		#endregion

		#region constructor
		public UltimateCameraEffectVM(VMBundle parameterBundle = null) : base(null)
		{
			if (parameterBundle != null) UpdateContent(parameterBundle.Read<Parameters>());
		}
		#endregion

		#region accessor
		public bool animatePlayerEffect
		{
			get
			{
				return _animatePlayerEffect;
			}
			private set
			{
				SetProperty(ref _animatePlayerEffect, value, () => animatePlayerEffect);
			}
		}
		public bool animateEnemyEffect
		{
			get
			{
				return _animateEnemyEffect;
			}
			private set
			{
				SetProperty(ref _animateEnemyEffect, value, () => animateEnemyEffect);
			}
		}
		public BaseVM target
		{
			get
			{
				return _target;
			}
			private set
			{
				SetProperty(ref _target, value, () => target);
			}
		}
		#endregion

		#region callbacks
		private void DefaultCallback(bool pStatus)
		{ }

		#endregion

		#region method
		public void UpdateContent(Parameters parameters)
		{
		}
		/// <summary>
		/// The target is set before the flag, so a view reacting to the flag sees the new target.
		/// The extra OnPropertyChanged sends a notification on every call, whatever SetProperty
		/// does when the flag is already true.
		/// </summary>
		public void AnimatePlayerEffect(BaseVM kTarget)
		{
			target = kTarget;
			animatePlayerEffect = true;
			OnPropertyChanged(() => animatePlayerEffect);
		}
		public void AnimateEnemyEffect(BaseVM kTarget)
		{
			target = kTarget;
			animateEnemyEffect = true;
			OnPropertyChanged(() => animateEnemyEffect);
		}
		#endregion

	}
}
