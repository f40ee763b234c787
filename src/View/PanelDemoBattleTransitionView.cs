/*
 * Plays a timed story transition. After a delay the story label appears as the panel fades in. The
 * panel then holds, fades out and tells the view model it has finished. AddTypeWriteEffect and
 * OnStoryFinished form a second ending, where the story is typed out before the same fade-out and
 * Finished call.
 */
using UnityEngine;
using System.Collections;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace View
{
	[View("05_Prefabs/UI/Global/Panel Demo Battle Transition")]
	public class PanelDemoBattleTransitionView : UIView
	{
		[SerializeField] private UILabel lblStory = null;
		[SerializeField] private float delayTime = 1.5f;
		[SerializeField] private float fadeTime = 1f;

		public new ViewModel.PanelDemoBattleTransitionVM viewModel
		{
			get { return (ViewModel.PanelDemoBattleTransitionVM)base.viewModel;  }
			set { base.viewModel = value; }
		}


		
		protected override void Start()
		{
			base.Start();
			// The label stays hidden until the first delay ends.
			lblStory.gameObject.SetActive(false);
			StartCoroutine(DelayClose());
		}

		private IEnumerator AddTypeWriteEffect()
		{
			yield return new WaitForSeconds(fadeTime);
			lblStory.gameObject.SetActive(true);

			// Reveals 10 characters per second and calls OnStoryFinished when the text is
			// complete.
			var typeWriter = lblStory.gameObject.AddComponent<TypewriterEffect>();
			typeWriter.charsPerSecond = 10;
			typeWriter.onFinished.Add (new EventDelegate (OnStoryFinished));
		}

		public void OnStoryFinished()
		{
			StartCoroutine(CloseAsync());
		}

		private IEnumerator CloseAsync()
		{
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeOut, fadeTime, fadeTime);
			yield return new WaitForSeconds(fadeTime);
			viewModel.Finished();	
		}

		private IEnumerator DelayClose()
		{
			yield return new WaitForSeconds(delayTime);

			lblStory.gameObject.SetActive(true);
			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeIn, fadeTime, fadeTime);

			// With the defaults of 1.5 s delay and 1 s fade, the fade-in starts at 1.5 s, the
			// fade-out at 4.0 s, and Finished is called at 5.1 s.
			yield return new WaitForSeconds(fadeTime + delayTime);

			AddFadeInToPanel(UIPanelFadeIn.Mode.FadeOut, fadeTime, fadeTime);
			// The extra 0.1 s gives the fade-out time to end before Finished.
			yield return new WaitForSeconds(fadeTime + 0.1f);

			viewModel.Finished();	
		}
	}
}
