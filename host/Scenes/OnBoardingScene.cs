// The OnBoarding scene: the tutorial dialog, whose Next button walks its pages (OnBoardingScript.showNext);
// Next on the last page records that it was shown and opens LevelSelector.
using UnityEngine;
using Category = LocalizationManager.TranslationCategory;

public static partial class Scenes
{
    // Tutorial pages, each with its background.
    const int OnBoardingPages = 3;

    public static void OnBoardingScene()
    {
        var canvas = NewCanvas("Canvas");
        var background = NewBackground("Background", canvas, "onboarding_background_0");

        var onBoarding = NewStretched("OnBoarding", canvas).AddComponent<OnBoardingScript>();
        var dialog = NewImage("Dialog", onBoarding.gameObject, "onboarding_dialog", 400, 600).gameObject;
        NewLocalizedText("Title", dialog, Category.UI, "ONBOARDING_TITLE", true, 360, 60, 0, 250);
        var tutorial = NewImage("Tutorial", dialog, "tutorial_0", 360, 300, 0, 60);
        NewLocalizedText("Text", dialog, Category.UI, "ONBOARDING_TEXT", false, 360, 100, 0, -150);
        NewLabelledButton("Next", dialog, Category.UI, "ONBOARDING_NEXT", onBoarding.showNext, 200, 70, 0, -250);

        EngineHost.SetField(onBoarding, "tutorialImage", tutorial);
        EngineHost.SetField(onBoarding, "tutorialSprites", Arts("tutorial", OnBoardingPages));
        EngineHost.SetField(onBoarding, "backgrounds", Arts("onboarding_background", OnBoardingPages));
        EngineHost.SetField(onBoarding, "dialog", dialog);
        EngineHost.SetField(onBoarding, "backgroundImage", background);
    }
}
