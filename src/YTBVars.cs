using System;

[Serializable]
public class YTBVars
{
    // The face sprite name per employee type. Cards add " S" or " L" for the size.
    public static string[] pFaceStrings = new string[] { "Face 0", "Face 1", "Face 2", "Face 3", "Face 4", "Face 5", "Face 6", "Face 7", "Face 8", "Face 9" };
    // The scene's Tutorial takes this place when it wakes; until then no tutorial runs.
    public static Tutorial pTutorial = new Tutorial();
    public static int pNoticeStudy;
    public static int pNoticeAngry;
}
