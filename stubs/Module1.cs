// Stand-in for the obfuscator's string decoder: it returns the text as stored and decodes nothing.
public static class Module1
{
    public static string SERT(string text, int key) => text;
}
