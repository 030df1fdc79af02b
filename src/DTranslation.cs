/*
 * Holds one text entry per language as public fields and returns the one that matches a shared
 * static language. SetLanguage maps the device's system language to that static value. Every read
 * then goes through copy, which calls GetCopy for the current language and optionally upper-cases
 * the result. Vars, ListVars, the indexer, ToArray and the string conversion all build on copy, so
 * they all follow whatever SetLanguage last chose.
 */
using UnityEngine;
using System.Collections.Generic;
using RTLService;
using System;
using System.Linq;

public class DTranslation
{
    /// <summary>
    /// Each enum name matches a field name below, and GetCopy maps each value to its field.
    /// </summary>
    public enum eLanguage { en, es, zh_CN, ja, ko, fr, de, it, pt_PT, ru, zh_TW, ar, car };

    public string	id;
	public bool		overrideToAllcaps;
	
	public string	en;
	public string	es;
	public string	zh_CN;
	public string	ja;
	public string	ko;
	public string	fr;
	public string	de;
	public string	it;
	public string	pt_PT;
	public string	ru;
	public string	zh_TW;
	public string	ar;
    public string   car;

	/// <summary>
	/// Shared by all instances; it stays at its default, en, until SetLanguage runs.
	/// </summary>
	public static eLanguage		language;
	
	public DTranslation() {}
	
	public DTranslation(string id, string en, string es, string zh_CN, string ja, 
						string ko, string fr, string de, string it, string pt_PT,
						string ru, string zh_TW, string ar, string car)
	{
		this.id		= id;
		this.en		= en;
		this.es		= es;
		this.zh_CN	= zh_CN;
		this.ja		= ja;
		this.ko		= ko;
		this.fr		= fr;
		this.de		= de;
		this.it		= it;
		this.pt_PT	= pt_PT;
		this.ru		= ru;
		this.zh_TW	= zh_TW;
		this.ar		= ar;
        this.car    = car;
	}
	
	/// <summary>
	/// Any system language that has no case falls back to en, and no case sets car.
	/// </summary>
	public static void SetLanguage()
	{
		bool reload = false;
		SystemLanguage sl = SystemLanguage.English;

		sl = Application.systemLanguage;
		
		switch(sl)
		{
			case SystemLanguage.ChineseTraditional:
				language = eLanguage.zh_TW;
				break;
			case SystemLanguage.Japanese:
				language = eLanguage.ja;
				reload = true;
				break;
			case SystemLanguage.Korean:
				language = eLanguage.ko;
				reload = true;
				break;
			case SystemLanguage.French:
				language = eLanguage.fr;
				break;
			case SystemLanguage.German:
				language = eLanguage.de;
				break;
			case SystemLanguage.Italian:
				language = eLanguage.it;
				break;
			case SystemLanguage.Portuguese:
				language = eLanguage.pt_PT;
				break;
			case SystemLanguage.Russian:
				language = eLanguage.ru;
				reload = true;
				break;
			case SystemLanguage.ChineseSimplified:
				language = eLanguage.zh_CN;
				reload = true;
				break;

			case SystemLanguage.Spanish:
				language = eLanguage.es;
				break;
			case SystemLanguage.Arabic:
				language = eLanguage.ar;
				break;
			default:
				language = eLanguage.en;
				sl = SystemLanguage.English;
				break;
		}

        // The chosen value is also copied into GE_GameSettings.chosenLanguage.
        GE_GameSettings.chosenLanguage = language;
    }
	
	public string copy
	{
		// With overrideToAllcaps set, "Play" becomes "PLAY"; ToUpper follows the current culture.
		get { return !overrideToAllcaps ? GetCopy(DTranslation.language) : GetCopy(DTranslation.language).ToUpper(); }
	}
	
	public string GetCopy(eLanguage language)
	{
		switch(language)
		{
			case eLanguage.en:		return en;
			case eLanguage.es:		return es;
			case eLanguage.zh_CN:	return zh_CN;
			case eLanguage.ja:		return ja;
			case eLanguage.ko:		return ko;
			case eLanguage.fr:		return fr;
			case eLanguage.de:		return de;
			case eLanguage.it:		return it;
			case eLanguage.pt_PT:	return pt_PT;
			case eLanguage.ru:		return ru;
			case eLanguage.zh_TW:	return zh_TW;
			// Only Arabic text passes through Convert from RTLService; every other language is
			// returned as stored.
			case eLanguage.ar:		return ar.Convert();
			case eLanguage.car:		return car;

			default: break;
		}
		
		// Reached only for a value outside the declared enum members, such as a cast integer.
		return string.Empty;
	}
	
	public static implicit operator string(DTranslation t)
	{
		return t.copy;
	}

	/// <summary>
	/// With no arguments the copy is returned unformatted, so braces in it are not parsed; with
	/// copy "{0} coins" and argument 5, the result is "5 coins".
	/// </summary>
	public string Vars(params object[] args)
	{
		if (args == null || args.Length == 0)
		{
			return copy;
		}
		return string.Format(copy, args);
	}

    /// <summary>
    /// Works like Vars but takes the arguments as a string list.
    /// </summary>
    public string ListVars(List<string> args)
    {
        if (args == null || args.Count == 0)
        {
            return copy;
        }
        return string.Format(copy, args.ToArray());
    }

    public string this[int idx]
    {
        get
        {
            // For copy "Red, Green", index 1 gives "Green" and index 5 gives the whole "Red,
            // Green".
            string[] lst = copy.Split(',');

            if (idx < lst.Length) return lst[idx].Trim();
            else return copy;
        }
    }

    public string[] ToArray()
    {
        string[] lst = copy.Split(',');
        // Each comma-separated item is trimmed, and text without commas gives a one-element array.
        return lst.Select(p => p.Trim()).ToList().ToArray();
    }
}
