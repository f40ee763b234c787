// Stand-in for ZeroFormatter.DirtyTracker: marks a deserialized segment (and every segment holding it) as changed.
namespace ZeroFormatter
{
    public class DirtyTracker
    {
        readonly DirtyTracker parent;

        public DirtyTracker()
        {
        }

        DirtyTracker(DirtyTracker parent)
        {
            this.parent = parent;
        }

        public bool IsDirty { get; private set; }

        // A change inside a child changes the bytes of every object that holds it, so it climbs to the root.
        public void Dirty()
        {
            for (var t = this; t != null && !t.IsDirty; t = t.parent)
            {
                t.IsDirty = true;
            }
        }

        public DirtyTracker CreateChild()
        {
            return new DirtyTracker(this);
        }
    }
}
