using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("NGUI/UI/Localize")]
public class UILocalize : MonoBehaviour
{
    string val = string.Empty;

    public string key;

    Text msg;

    string mLanguage;

    bool mStarted;

    float typingTime = 0.1f;

    /// <summary>
    /// Localize the widget again when the language has changed.
    /// </summary>
    void OnLocalize(Localization loc)
    {
        if (mLanguage != loc.currentLanguage)
        {
            Localize();
        }
    }


    /// <summary>
    /// Localize the widget on enable, but only if it has been started already and its text is not
    /// yet in the current language, so text set by code or joined by LocalizeAdd stays.
    /// </summary>
    void OnEnable()
    {
        if (mStarted && doNotLocalize == false && Localization.instance != null && mLanguage != Localization.instance.currentLanguage)
        {
            Localize();
        }
    }

    /// <summary>
    /// Localize the widget on start, unless its text was already filled in the current language.
    /// </summary>
    void Start()
    {
        mStarted = true;
        msg = GetComponent<Text>();
        if (doNotLocalize == false && Localization.instance != null && mLanguage != Localization.instance.currentLanguage) Localize();
    }

    public bool dialog;
    public bool typingSkip;
    int index;
    public AudioSource typingSound;

    /// <summary>
    /// Localize the widget.
    /// </summary>
    public void Localize()
    {

        Localization loc = Localization.instance;
        // If no localization key has been specified, use the game object's name as the key
        if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && msg != null) key = gameObject.name;

        val = string.IsNullOrEmpty(key) ? loc.Get(gameObject.name) : loc.Get(key);
        ResetTyping();
        if (dialog)
        {
            // Looked up by name on every call, so dialog mode needs an object named TypingSound
            // with an AudioSource.
            typingSound = GameObject.Find("TypingSound").GetComponent<AudioSource>();
            Invoke("Typing", typingTime);
            
        }
        else
        {
            SetMsg();
        }
        // Recorded last, so OnLocalize reloads only when the language actually differs from the
        // one shown.
        mLanguage = loc.currentLanguage;
    }

    public void LocalizeAdd(string[] keylist)
    {
        msg = GetComponent<Text>();
        key = string.Empty;
        msg.text = string.Empty;
        val = string.Empty;
        Localization loc = Localization.instance;

        // Texts are joined in order with no separator. key is left holding the last entry.
        for (int a = 0; a < keylist.Length; ++a)
        {
            key = keylist[a];

            // If no localization key has been specified, use the game object's name as the key
            if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && msg != null) key = gameObject.name;

            val += string.IsNullOrEmpty(key) ? loc.Get(gameObject.name) : loc.Get(key);
        }
        Debug.Log("Local : " + val);
        ResetTyping();
        if (dialog)
        {
            typingSound = GameObject.Find("TypingSound").GetComponent<AudioSource>();
            Invoke("Typing", typingTime);

        }
        else
        {
            SetMsg();
        }
        mLanguage = loc.currentLanguage;
    }

    public void LocalizeAddKeyList(string[] keylist)
    {
        msg = GetComponent<Text>();
        key = string.Empty;
        msg.text = string.Empty;
        val = string.Empty;
        Localization loc = Localization.instance;

        for (int a = 0; a < keylist.Length; ++a)
        {
            key = keylist[a];

            // If no localization key has been specified, use the game object's name as the key
            if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && msg != null) key = gameObject.name;

            val += string.IsNullOrEmpty(key) ? loc.Get(gameObject.name) : loc.Get(key);
        }

        msg.text = val;
        // Shown at once even in dialog mode.
        msg.text = msg.text.Replace("/", "\n");
        mLanguage = loc.currentLanguage;
    }

    public void LocalizeAddToItem(string item)
    {
        key = item;
        // This key's text is always appended after the item's text.
        string sentence = "LastSentence";
        Localization loc = Localization.instance;

        if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && msg != null) key = gameObject.name;

        val = string.IsNullOrEmpty(key) ? loc.Get(gameObject.name) : loc.Get(key);
        val += string.IsNullOrEmpty(sentence) ? loc.Get(gameObject.name) : loc.Get(sentence);

        ResetTyping();
        if (dialog)
        {
            typingSound = GameObject.Find("TypingSound").GetComponent<AudioSource>();
            Invoke("Typing", typingTime);

        }
        else
        {
            SetMsg();
        }
        mLanguage = loc.currentLanguage;
    }

    /// <summary>
    /// Called by name through Invoke, once per character, so renaming it stops the typing. If
    /// typingSkip is set between calls, the next call plays the sound once, shows the rest at once
    /// and schedules nothing more.
    /// </summary>
    public void Typing()
    {
        if (!typingSkip)
        {
            if (index < val.Length)
            {
                // A slash becomes a line break, and the character after it is shown in the same
                // step, e.g. "Hi/yo" types "H", "i", "\ny", "o".
                if (val[index] == '/')
                {
                    index++;
                    msg.text += "\n";
                }
                if (index < val.Length) msg.text += val[index];
                typingSound.Play();

                index++;
                Invoke("Typing", typingTime);

            }
            else
            {
                typingSkip = true;
            }
        }
        else
        {
            typingSound.Play();

            SetMsg();
        }
    }

    /// <summary>
    /// Continues from index, so characters already typed stay and only the remainder is appended.
    /// </summary>
    public void SetMsg()
    {
        while (true)
        {
            if (index < val.Length)
            {
                if (val[index] == '/')
                {
                    index++;
                    msg.text += "\n";
                }
                if (index < val.Length) msg.text += val[index];

                index++;
            }
            else
                break;
        }
    }

    /// <summary>
    /// Must run before Typing or SetMsg, because both append to msg.text starting at index.
    /// </summary>
    public void ResetTyping()
    {
        typingSkip = false;
        typingTime = 0.1f;
        if(msg == null)
            msg = GetComponent<Text>();
        msg.text = string.Empty;
        index = 0;
    }

    public bool doNotLocalize;
}
