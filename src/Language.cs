/*
 * Holds a language choice, with English the only value; instances come only through CreateInstance
 * because the constructor is private.
 */
using System.Runtime.CompilerServices;

namespace Nemesis
{
    public enum LanguageType
    {
        English
    }

    public class Language
    {
        private LanguageType type;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Language(LanguageType type)
        {
            this.type = type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Language CreateInstance(LanguageType type)
        {
            return new Language(type);
        }
    }
}
