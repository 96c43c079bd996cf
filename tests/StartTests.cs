/*
 * Checks that building the glade and running one frame registers it as the shared GlobalClass
 * instance, with its manager, pet, GUI, garbage, new-pet and inventory parts attached.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void GladeStartJoinsTheHubWithItsParts()
    {
        GladeScene scene = GladeScene.Build();
        Frames(1);
        GlobalClass gv = GlobalClass.Instance;
        Assert.Same(scene.gv, gv);
        Assert.NotNull(gv.manager);
        Assert.NotNull(gv.pet);
        Assert.NotNull(gv.gui);
        Assert.NotNull(gv.garbage);
        Assert.NotNull(gv.new_pet);
        Assert.NotNull(gv.itemsInventory);
        Assert.Equal(2, gv.new_pet.petID);
    }
}
