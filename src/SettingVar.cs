/*
 * Game-wide tuning values read by other components: touch thresholds and sensitivity, line length
 * and lifetime growth per arrow level, skin level breakpoints, ad and rating counts, enemy size
 * and speed ranges, and colors.
 */
using UnityEngine;

public static class SettingVar {
    
    public static float viewPosLeft         = 0.1f;
    public static float viewPosRight        = 0.9f;
    public static float viewPosTop          = 0.8f;
    public static float viewPosBottom       = 0.1f;

    public static float dirSpeed            = 20;
    public static float comboTime           = 3f;

    /// <summary>
    /// Pixel threshold at a 2208 px screen height; the touch panel scales it to the actual height.
    /// </summary>
    public static float rotateRange         = 10;
    public static float startRange          = 60;

    //line길이, 줄어드는 시간
    public static float firstLineLength     = 10f;
    /// <summary>
    /// Added per arrow level: length = 10 + level × 0.1 units and lifetime = 0.8 + level × 0.008
    /// seconds, so level 20 gives 12 and 0.96.
    /// </summary>
    public static float lineLengthUp        = 0.1f;
    public static float firstLineTime       = 0.8f;
    public static float lineTimeUp          = 0.008f;

    public static int showTutorialBestStage = 1;
    public static int inAppUpgrade          = 5;

    public static float mouseSens           = 1.3f;

    // enemy
    public static float firstEnemySize      = 1;

    // 색깔
    public static Color whiteColor          = new Color(1.00f, 1.00f, 1.00f);
    public static Color redColor            = new Color(1.00f, 0.01f, 0.01f);
    public static Color blueColor           = new Color(0.17f, 0.25f, 1.00f);
    public static Color yellowColor         = new Color(0.72f, 0.50f, 0.00f);

    /// <summary>
    /// Below changeMaxLevel the skin index is level / 10; maxLevel and above use the last of the
    /// arrowCount skins, and levels in between use the next-to-last.
    /// </summary>
    public static int changeSkinLevelGap    = 10;
    public static int maxLevel              = 80;
    public static int changeMaxLevel        = 40;
    public static int adsSeeCount           = 5;
    public static int rateUsCount           = 5;
    public static int arrowCount            = 6;
    public static int firstRequireCoin      = 1;
    public static int riseRequireCoin       = 1;

    public static float minEnemySize        = 0.6f;
    public static float maxEnemySize        = 0.8f;
    public static float enemySizeGap        = 0.1f;

    public static float minEnemySpeed       = 0.3f;
    public static float maxEnemySpeed       = 1.3f;
    public static float enemySpeedGap       = 0.2f;

}
