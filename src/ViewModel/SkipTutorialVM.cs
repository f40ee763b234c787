/*
 * Asks on creation whether to play the tutorial through a confirmation message. OK loads Home
 * directly. Skip calls GameAccountService.SkipTutorial and loads Home once it reports success. On
 * failure, an error with the service's status text offers Retry, which repeats the skip call and
 * can loop indefinitely, or No, which loads Home without skipping.
 */
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
  [ViewModel(typeof(SkipTutorialView))]
  public class SkipTutorialVM : BaseVM
  {
    public SkipTutorialVM(VMBundle parameterBundle = null) : base(null)
    {
      if (parameterBundle != null)
        UpdateContent(parameterBundle.Read<Parameters>());
      MessageVM.CreateMessage("Confirmation", "Would you start the game with tutorial?", "OK", TutorialConfirmed, "Skip", SkipTutorialConfirmed);
    }

    private void TutorialConfirmed()
    {
      AppVM.LoadLevel("Home", true, true);
    }

    private void SkipTutorialConfirmed()
    {
      GameAccountService.SkipTutorial(true, SkillTutorialCallback);
    }

    private void SkillTutorialCallback(bool status)
    {
      if(!status)
      {
        // Retry points back to SkipTutorialConfirmed, so each failed attempt raises this message
        // again until the call succeeds or No is chosen.
        MessageVM.CreateMessage("Error", GameAccountService.instance.status, "Retry", SkipTutorialConfirmed, true, "No", TutorialConfirmed);
        return;
      }

      AppVM.LoadLevel("Home", true, true);
    }

    public class Parameters
    {
    }

    public static SkipTutorialVM Create()
    {
      VMBundle bundle = new VMBundle();
      Parameters parameters = new Parameters();
      bundle.Write(parameters);
      return CreateViewModel<SkipTutorialVM>(bundle);
    }

    public void UpdateContent(Parameters parameters)
    {
    }
  }
}
