/*
 * Abstract CfgDoc subclass that adds no members, so its subclasses keep CfgDoc's slots and
 * dataId-based repoId.
 */
using ZeroFormatter;

namespace Model
{
    /// <summary>
    /// Configuration Base
    /// </summary>
    [ZeroFormattable]
    public abstract class CfgBaseDoc : CfgDoc
    {
        protected CfgBaseDoc() { }

        void _unusedMethod()
        {
            var unused = new System.Collections.Generic.Dictionary<string, CfgBaseDoc>();
        }
    }
}
