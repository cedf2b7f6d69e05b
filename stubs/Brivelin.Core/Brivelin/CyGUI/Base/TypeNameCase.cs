// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public enum TypeNameCase
	{
		Singular,
		Plural,
		Genitive,
		none,
		firstUpper,
		lowerAll,
		upperAll,
		Multi,
		LOWER_FORMAT,
		SingularWithoutAddition,
		SingularWithAddition,
		PluralWithAddition
	}
}
