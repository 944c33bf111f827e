// Stand-in for Infragistics.Win.AppearanceBase (Infragistics Windows Forms), the type an Appearance is cast to
// when it is assigned to an appearance property. The stand-in's appearance properties take an Appearance, so
// this type only carries the appearance across the cast, both ways.
namespace Infragistics.Win
{
    public sealed class AppearanceBase
    {
        private readonly Appearance _appearance;

        private AppearanceBase(Appearance appearance)
        {
            _appearance = appearance;
        }

        public static implicit operator AppearanceBase(Appearance appearance)
        {
            return appearance == null ? null : new AppearanceBase(appearance);
        }

        public static implicit operator Appearance(AppearanceBase appearance)
        {
            return appearance == null ? null : appearance._appearance;
        }
    }
}
