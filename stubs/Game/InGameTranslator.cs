// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class InGameTranslator
{
    public LanguageID currentLanguage = LanguageID.English;

    /// <summary>Only English text is shipped here, so a line translates to itself.</summary>
    public string Translate(string s) => s;

    public partial class LanguageID : ExtEnum<LanguageID>
    {
        public LanguageID(string value, bool register = false) : base(value, register) { }
        public static readonly LanguageID English = new LanguageID("English", true);
    }
}
