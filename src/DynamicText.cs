/*
 * Localizes a UI Text once at start and can draw an underline under part of it. Start builds a
 * LocalizationManager and calls SetText, which reads the Text component, creates the underline
 * object when enabled, replaces the text with its translation and applies the chosen case. Each
 * frame, when underline is on, UpdateUnderline repositions and resizes that line from the text
 * generator's character positions, so the line follows layout changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicText : MonoBehaviour
{
    private Text text;
    private string textContent;
    public TextCaseType caseType;
    public bool underline;

    public LocalizationManager.TranslationCategory category;
    private LocalizationManager localizationManager;

    public bool OsSensitive;
    public string textIdDefault;
    public string textIdAndroid;
    public string textIdIOS;

    public enum TextCaseType
    {
        Unchange = 0,
        Uppercase = 1,
        Lowercase = 2
    }

    /// <summary>
    /// Character indices bounding the underline. UpdateUnderline clamps underlineEnd down to the
    /// last character and writes that back to this field, so 1000 becomes 11 for a 12-character
    /// array.
    /// </summary>
    public int underlineStart = 0;
    public int underlineEnd = 1000;
    RectTransform textRectTransform;
    TextGenerator textGenerator;
    GameObject lineGameObject;
    Image lineImage;
    RectTransform lineRectTransform;
    
    // Use this for initialization
    void Start()
    {

        localizationManager = new LocalizationManager();
        SetText();

    }

    // Update is called once per frame
    void Update()
    {

        if (underline)
        {
            UpdateUnderline();
        }

    }

    #region Text

    void SetText()
    {

        text = GetComponent<Text>();

        if(underline)
        {
            // This has to run after text is assigned, since SetUnderline reads text.color and its
            // cachedTextGenerator.
            SetUnderline();
        }

        if (OsSensitive)
        {
            // The current text is passed as the fallback for a missing category. On any platform
            // other than the iOS player, the editor included, the Android id is used.
            textContent = localizationManager.Localize(text.text, category.ToString(), Application.platform == RuntimePlatform.IPhonePlayer ? textIdIOS : textIdAndroid);
        }
        else
        {
            textContent = localizationManager.Localize(text.text, category.ToString(), textIdDefault);
        }

        if (caseType == TextCaseType.Uppercase)
        {
            text.text = textContent.ToUpper();
        }
        else if (caseType == TextCaseType.Lowercase)
        {
            text.text = textContent.ToLower();
        }
        else if (caseType == TextCaseType.Unchange)
        {
            text.text = textContent;
        }
    }
    #endregion
    #region Underline
    void SetUnderline()
    {
        textRectTransform = this.gameObject.GetComponent<RectTransform>();
        textGenerator = this.text.cachedTextGenerator;
        lineGameObject = new GameObject("Underline");
        lineImage = lineGameObject.AddComponent<Image>();
        lineImage.color = text.color;

        lineRectTransform = lineGameObject.GetComponent<RectTransform>();
        lineRectTransform.SetParent(this.transform, false);
        // Anchoring both corners at the text's pivot makes anchoredPosition an offset from that
        // pivot, the same origin the generator's cursor positions use.
        lineRectTransform.anchorMin = textRectTransform.pivot;
        lineRectTransform.anchorMax = textRectTransform.pivot;
    }

    void UpdateUnderline()
    {
        if (textGenerator.characterCount < 0)
        {
            return;
        }


        UICharInfo[] characterArray = textGenerator.GetCharactersArray();

        if(underlineEnd <= underlineStart || underlineEnd <0 || underlineStart <0 || characterArray.Length ==0)
        {
            return;
        }

        if(underlineEnd >= characterArray.Length)
        {
            underlineEnd = characterArray.Length - 1;
        }

        UILineInfo[] linesArray = textGenerator.GetLinesArray();
        if(linesArray.Length <1 )
        {
            return;
        }

        float lineHeight = linesArray[0].height;
        Canvas canvas = gameObject.GetComponentInParent<Canvas>();
        // Generator positions are in scaled screen pixels, so multiplying by 1/scaleFactor turns
        // them into canvas units.
        float inverseScaleFactor = 1 / canvas.scaleFactor;

        // The line is centred halfway between the start and end cursors and dropped one first-line
        // height below the start cursor. For example, scaleFactor 2 with cursor x 10 and 110 gives
        // centre x 30 and width 50.
        lineRectTransform.anchoredPosition = new Vector2(
                inverseScaleFactor * (characterArray[underlineStart].cursorPos.x + characterArray[underlineEnd].cursorPos.x) / 2,
                inverseScaleFactor * (characterArray[underlineStart].cursorPos.y - lineHeight / 1));
        lineRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                inverseScaleFactor * Mathf.Abs(characterArray[underlineStart].cursorPos.x - characterArray[underlineEnd].cursorPos.x));
        lineRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, inverseScaleFactor * 5);


    }


    #endregion
}
