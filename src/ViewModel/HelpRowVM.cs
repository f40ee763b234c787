/*
 * View model for one help row with title, description and icon strings, each set through
 * SetProperty so the view is notified. Create writes empty Parameters, so the constructor replaces
 * the initial "title", "desc" and "icon" values with null.
 */
using Model;
using Model.Item;
using Service;
using UnityEngine;
using View;

namespace ViewModel
{
   [ViewModel(typeof(HelpRowView))]
   public class HelpRowVM : BaseVM
   {
      public class Parameters
      {
         public string title;
         public string desc;
         public string icon;
      }

      private string _title = "title";
      private string _desc = "desc";
      private string _icon = "icon";

      public static HelpRowVM Create()
      {
         var parameterBundle = new VMBundle();
         var parameters = new HelpRowVM.Parameters();
         parameterBundle.Write(parameters);
         return CreateViewModel<HelpRowVM>(parameterBundle);
      }

      public HelpRowVM(VMBundle parameterBundle = null) : base(null)
      {
         if (parameterBundle != null)
         {
            UpdateContent(parameterBundle.Read<Parameters>());
         }
      }

      public string title
      {
         get { return _title; }
         set { SetProperty(ref _title, value, () => title); }
      }

      public string desc
      {
         get { return _desc; }
         set { SetProperty(ref _desc, value, () => desc); }
      }

      public string icon
      {
         get { return _icon; }
         set { SetProperty(ref _icon, value, () => icon); }
      }

      /// <summary>
      /// Copies all three fields as they are, nulls included, and dereferences parameters without a
      /// check.
      /// </summary>
      public void UpdateContent(Parameters parameters)
      {
         title = parameters.title;
         desc = parameters.desc;
         icon = parameters.icon;
      }
   }
}
