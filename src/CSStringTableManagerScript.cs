/*
 * Keeps one string table per language, picks one at startup from the system language, and copies
 * its entries into an id-to-text dictionary that every lookup reads. The static methods route
 * calls to the instance set in the most recent Awake. When no instance exists, they return the
 * identifier itself as text. Changing the language rebuilds the dictionary from the newly chosen
 * table.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSStringTableManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static methods forward to it.
    /// </summary>
    static CSStringTableManagerScript s_instance;

    /// <summary>
    /// Indexed by STRING_LANGUAGE values and filled from the four inspector fields in Awake, so an
    /// unassigned field leaves a null slot.
    /// </summary>
    CSStringTableScript[] m_tables = new CSStringTableScript[(int)STRING_LANGUAGE.MAX_LANGUAGE];
    public CSStringTableScript m_chineseCht;
    public CSStringTableScript m_chineseChs;
    public CSStringTableScript m_english;
    public CSStringTableScript m_japanese;
    CSStringTableScript m_currentTable;
    Dictionary<int, string> m_idToString = new Dictionary<int,string>();

    void Awake()
    {
        s_instance = this;

        m_tables[(int)STRING_LANGUAGE.CHINESE_CHT] = m_chineseCht;
        m_tables[(int)STRING_LANGUAGE.CHINESE_CHS] = m_chineseChs;
        m_tables[(int)STRING_LANGUAGE.ENGLISH] = m_english;
        m_tables[(int)STRING_LANGUAGE.JAPANESE] = m_japanese;

        switch(Application.systemLanguage)
        {
          // SystemLanguage.Chinese maps to the CHINESE_CHT table, and every language other than
          // Chinese or Japanese falls through to English.
          case SystemLanguage.Chinese:
              DoChangeLanguage(STRING_LANGUAGE.CHINESE_CHT);
              break;
            
          case SystemLanguage.Japanese:
              DoChangeLanguage(STRING_LANGUAGE.JAPANESE);
              break;
            
          case SystemLanguage.English:
          default:
              DoChangeLanguage(STRING_LANGUAGE.ENGLISH);
              break;
        }
    }

    /// <summary>
    /// Returns the first assigned table in enum order, or null when none is assigned.
    /// </summary>
    CSStringTableScript FindValidTable()
    {
        for (int i = 0; i < (int)STRING_LANGUAGE.MAX_LANGUAGE; ++i)
        {
            if (null != m_tables[i])
            {
                return m_tables[i];
            }
        }

        return null;
    }

    public void DoChangeLanguage(STRING_LANGUAGE language)
    {
        // The requested table is used if assigned. Otherwise the first assigned table is used, but
        // only while no table is current yet. In every other case the current table and dictionary
        // stay unchanged.
        if (null != m_tables[(int)language])
        {
          m_currentTable = m_tables[(int)language];
        }
        else if (null == m_currentTable)
        {
            m_currentTable = FindValidTable();
            if (null == m_currentTable)
            {
                return;
            }
        }
        else
        {
            return;
        }

        m_idToString.Clear();

        foreach(CSStringData stringData in m_currentTable.m_stringDataList)
        {
            // Ids of zero or below are skipped; for a duplicate id the first entry is kept and
            // later ones are only logged.
            if (0 < stringData.m_id)
            {
                if (m_idToString.ContainsKey(stringData.m_id))
                {
                    Debug.Log("String(" + stringData.m_id + ") already exist!");
                    continue;
                }

                m_idToString.Add(stringData.m_id, stringData.m_content);
            }
        }
    }

    public string DoGetString(int identifier)
    {
        if (m_idToString.ContainsKey(identifier))
        {
            return m_idToString[identifier];
        }

        Debug.Log("String(" + identifier + ") not found!");

        // A missing id comes back as its digits, so 42 yields "42".
        return identifier.ToString();
    }

    public string DoGetString(string identifier)
    {
        // Only strings that IsDigits accepts are parsed; "0012" is looked up as id 12, while "0",
        // rejected text or a missing id return the input unchanged.
        if (CSStringTableScript.IsDigits(identifier))
        {
            int intId = System.Int32.Parse(identifier);
            if (0 != intId)
            {
                if (m_idToString.ContainsKey(intId))
                {
                    return m_idToString[intId];
                }
                else
                {
                    Debug.Log("String(" + identifier + ") not found!");
                }
            }
        }

        return identifier;
    }

    public static void ChangeLanguage(STRING_LANGUAGE language)
    {
        // Unity's bool conversion treats a null or destroyed instance as false, so the call does
        // nothing then.
        if (s_instance)
        {
            s_instance.DoChangeLanguage(language);
        }
    }

    public static string GetString(int identifier)
    {
        if (s_instance)
        {
            return s_instance.DoGetString(identifier);
        }

        return identifier.ToString();
    }

    public static string GetString(string identifier)
    {
        if (s_instance)
        {
            return s_instance.DoGetString(identifier);
        }

        return identifier;
    }
}
