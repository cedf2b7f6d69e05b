// Stand-in for the program's missing core framework.

namespace Brivelin.CyGUI.Base
{
    /// <summary>Which form of an object type's name is asked for.</summary>
    public enum TypeNameCase
    {
        Sentence,
        Title,
        Singular,
        Plural,
        Genitive,
        PluralCase = Plural,
        GenetiveCase = Genitive,

        none,
        firstUpper,
        lowerAll,
        upperAll,
        Multi,
        LOWER_FORMAT,
        SingularWithoutAddition,
        SingularWithAddition,
        PluralWithAddition,
        Undo,
        Undefined,
        SingularConstant,
        DefaultCase,
    }
}
