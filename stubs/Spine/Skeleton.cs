// Stand-in for the Spine runtime's Spine.Skeleton: the skin it wears.
namespace Spine
{
    public class Skeleton
    {
        public string skin { get; private set; }

        public void SetSkin(string skinName)
        {
            skin = skinName;
        }
    }
}
