// The GDPR scene: the consent screen. The main panel asks (Yes, No, privacy policy, terms of service); Yes and
// No each open their panel, whose Close records that the screen was shown and opens the next scene.
using UnityEngine;
using UnityEngine.UI;
using Category = LocalizationManager.TranslationCategory;

public static partial class Scenes
{
    public static void GDPRScene()
    {
        var canvas = NewCanvas("Canvas");
        var gdpr = canvas.AddComponent<GDPR>();
        gdpr.ppURL = "https://www.example-studio.com/privacy-policy";
        gdpr.tosURL = "https://www.example-studio.com/terms-of-service";
        NewBackground("Background", canvas, "gdpr_background");

        gdpr.mainPanel = NewImage("MainPanel", canvas, "gdpr_panel", 900, 1400);
        var main = gdpr.mainPanel.gameObject;
        NewLocalizedText("Title", main, Category.GDPR, "GDPR_TITLE", true, 800, 100, 0, 600);
        NewLocalizedText("Message", main, Category.GDPR, "GDPR_MESSAGE", false, 800, 400, 0, 300);
        NewLabelledButton("Yes", main, Category.GDPR, "GDPR_YES", gdpr.onYesClick, 300, 120, -200, 0);
        NewLabelledButton("No", main, Category.GDPR, "GDPR_NO", gdpr.onNoClick, 300, 120, 200, 0);
        NewLabelledButton("PrivacyPolicy", main, Category.GDPR, "GDPR_PRIVACY_POLICY", gdpr.OnPPClick, 600, 100, 0, -300);
        NewLabelledButton("Terms", main, Category.GDPR, "GDPR_TERMS", gdpr.OnTOSClick, 600, 100, 0, -450);

        gdpr.yesPanel = AnswerPanel("YesPanel", canvas, gdpr, "GDPR_YES_MESSAGE");
        gdpr.noPanel = AnswerPanel("NoPanel", canvas, gdpr, "GDPR_NO_MESSAGE");
    }

    // A panel shown after an answer (hidden until then): its message and Close.
    static Image AnswerPanel(string name, GameObject canvas, GDPR gdpr, string messageId)
    {
        var panel = NewImage(name, canvas, "gdpr_panel", 900, 1400);
        NewLocalizedText("Message", panel.gameObject, Category.GDPR, messageId, false, 800, 400, 0, 300);
        NewLabelledButton("Close", panel.gameObject, Category.GDPR, "GDPR_CLOSE", gdpr.onCloseClick, 300, 120, 0, -300);
        panel.gameObject.SetActive(false);
        return panel;
    }
}
