/*
 * Extension methods on VarType: IsShowOnUi is false only for LandToBattleMult, and IsForLandBattle
 * is true when the IsForLandBattle member of the same name has a positive value.
 */
using ZeroFormatter;

namespace Model {

    public static class VarTypeMethods {
        public static bool IsShowOnUi(this VarType v) {
            var ret = true;
            switch (v) {
                case VarType.LandToBattleMult:
                    ret = false;
                    break;
            }
            return ret;
        }

        public static bool IsForLandBattle(this VarType v) {
            // Enum.Parse throws when IsForLandBattle has no member with this VarType's name.
            var tmp3 = (IsForLandBattle) System.Enum.Parse (typeof (IsForLandBattle), v.ToString ());
            return (int)tmp3 > 0;
        }
    }
}
