namespace Hotfix
{
    /// <summary>
    /// The sound a button plays when clicked.
    /// </summary>
    public static class BtnClickSound
    {
        public static class SoundName
        {
            public const global::SoundName clickInterface = global::SoundName.clickInterface;
        }
    }
}
