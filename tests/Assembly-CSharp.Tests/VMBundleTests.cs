/*
 * Checks that VMBundle copies public fields into another type by matching names. A null source
 * value leaves the target's initializer in place.
 */
using ViewModel;
using Xunit;

public class VMBundleTests
{
    class Source { public string name = "Ann"; public int level = 3; public string alliance = null; }
    class Target { public string name; public int level; public string alliance = "none"; }

    [Fact]
    public void HandsPublicFieldsOnByNameAndKeepsDefaultsForNulls()
    {
        var bundle = new VMBundle();
        bundle.Write(new Source());
        var t = bundle.Read<Target>();
        Assert.Equal("Ann", t.name);
        Assert.Equal(3, t.level);
        Assert.Equal("none", t.alliance);
    }
}
