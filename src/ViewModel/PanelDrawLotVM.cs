/*
 * Presents a draw lot panel whose entries are parameter objects built from the configured draw lot
 * list for the user's current list ID. The constructor runs the empty UpdateContent(Parameters)
 * overload, so drawLotEntries stays empty until the parameterless UpdateContent is called. Hint
 * opens the help message.
 */
using System;
using System.Collections.Generic;
using Model;
using View;
using Model.Item;
using Model.Game;
using System.Linq;

namespace ViewModel
{
    [ViewModel(typeof(PanelDrawLotView))]
    public class PanelDrawLotVM : MainTopPopupVM
    {
        public List<DrawLotEntryVM.Parameters> drawLotEntries
        {
            get { return _drawLotEntries; }
            set { SetProperty (ref _drawLotEntries, value, () => drawLotEntries); }
        }
        /// <summary>
        /// UpdateContent replaces entries in place on this same list object, so refilling it does
        /// not run the setter.
        /// </summary>
        List<DrawLotEntryVM.Parameters> _drawLotEntries = new List<DrawLotEntryVM.Parameters> ();


        public PanelDrawLotVM (VMBundle parameterBundle = null)
        {
            if (parameterBundle != null)
            {
                UpdateContent (parameterBundle.Read<Parameters> ());
            }
        }

        public static PanelDrawLotVM Create ()
        {
            var bundle = new VMBundle ();
            var parameters = new Parameters ();
            bundle.Write (parameters);
            return CreateViewModel<PanelDrawLotVM> (bundle);
        }

        public void UpdateContent (Parameters parameters)
        {
        }

        public void UpdateContent ()
        {
            // The user's record supplies cfgDrawLotListId, which selects the configured list of
            // draw lot IDs.
            var userDrawLotList = Service.ItemService.GetUsrDrawLotList ();
            var cfgDrawLotList = Service.ItemService.GetCfgDrawLotList (userDrawLotList.cfgDrawLotListId);

            // The list is grown with nulls up to the configured length and shrunk to it.
            // Entries beyond a shorter configured list are removed.
            for (int i = drawLotEntries.Count (); i < cfgDrawLotList.drawLotIds.Length; i++)
            {
                drawLotEntries.Add (null);
            }
            if (drawLotEntries.Count > cfgDrawLotList.drawLotIds.Length)
            {
                drawLotEntries.RemoveRange (cfgDrawLotList.drawLotIds.Length, drawLotEntries.Count - cfgDrawLotList.drawLotIds.Length);
            }

            // Slot i gets the CfgDrawLot looked up by the string form of drawLotIds[i], so the
            // entries follow the config's order.
            for (int i = 0; i < cfgDrawLotList.drawLotIds.Length; i++)
            {
				var cfgDrawLot = RepositoryDao<CfgDrawLot>.Get (cfgDrawLotList.drawLotIds [i].ToString ());
                var drawLotEntryParam = new DrawLotEntryVM.Parameters { cfgDrawLot = cfgDrawLot };
                drawLotEntries [i] = drawLotEntryParam;
            }
        }

        public void Hint ()
        {
            // Passes the help key drawlot_help_desc as the message text, with AppVM.DrawlotDetails
            // and a Cancel label also handed to CreateMessage.
            MessageVM.CreateMessage ("Help", "drawlot_help_desc", "OK", AppVM.DrawlotDetails, true, "Cancel");
        }

        public class Parameters
        {
        }
    }
}
