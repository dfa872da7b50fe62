/*
 * Enumerations for the ways of sending and the supported languages.
 */
using System;

namespace SMSSenderApplication.Core
{
	public enum SendType
	{
		Single,
		ContactsList,
		ExternalList
	}

	public enum Languages
	{
		IT,
		EN,
		ES,
		FR
	}
}
