/*
 * Draws a full-screen stats page every OnGUI pass with Unity's immediate-mode GUI. The page has a
 * background, a header bar whose back button loads "Score_scene", a centred leaderboard button,
 * and a two-tab panel of stat rows. All positions come from Screen.width and Screen.height on each
 * pass, so the page rescales with the window. A running vertical cursor (area.y) stacks each band
 * below the last one. The only state kept between passes is isCurrentGame: the tab buttons set it,
 * and the panel layout reads it.
 */
using UnityEngine;

[System.Serializable]
public class Stats_GUI : MonoBehaviour {
    public Texture bg;
    public Texture header;
    public Texture infoBG;
    public Texture btnBGOn;
    public Texture btnBGOff;
    public Texture btnDivider;
    public Texture whiteSwatch;
    public Texture detailsBGSwatch;
    public GUIStyle headerLblStyle;
    public GUIStyle toggleBtnStyle;
    public GUIStyle whiteTextStyle;
    public GUIStyle yellowTextStyle;
    public GUIStyle grayTextStyle;
    public GUIStyle italicTextStyle;
    public GUIContent backBtnContent;
    public GUIContent leaderboardBtn;
    private Vector2 backBtnSize = new Vector2(100, 20);
    /// <summary>
    /// False by default, which shows the all-games view. Only the two tab buttons change it.
    /// </summary>
    private bool isCurrentGame;

    public void Start() {
    }

    public void Update() {
    }

    public void OnGUI() {
        var area = new Rect(0, 0, Screen.width, Screen.height);
        GUI.DrawTexture(area, bg, ScaleMode.ScaleAndCrop);

        area = new Rect(0, 0, Screen.width, Screen.height * 0.1f);
        GUI.DrawTexture(area, header, ScaleMode.StretchToFill);
        // The header font is three quarters of the bar height, and the label is pushed down by a
        // quarter. On an 800-pixel-tall screen the bar is 80 px high, the font is 60 and the label
        // starts at y=20.
        headerLblStyle.fontSize = (int)(area.height * 3 / 4);
        area.y = area.height / 4;
        GUI.Label(area, "MY STATS", headerLblStyle);

        // area.height is still the header height here, so the button is centred vertically in the
        // bar: (80-20)/2 = 30. The empty GUIStyle draws only the button content.
        if (GUI.Button(new Rect(10, (area.height - backBtnSize.y) / 2, backBtnSize.x, backBtnSize.y), backBtnContent, new GUIStyle())) {
            Application.LoadLevel("Score_scene");
        }

        // Width-to-height ratio of the leaderboard button. The next two lines fit the button
        // inside 80% of the width and 10% of the height while keeping that ratio. On a 480x800
        // screen the width is min(384, 433.3) = 384 and the height is min(70.9, 80) = 70.9.
        var leaderboadButtonAR = 5.4166665f;
        var width = Mathf.Min(Screen.width * 0.8f, Screen.height * 0.1f * leaderboadButtonAR);
        var height = Mathf.Min(Screen.width * 0.8f * (1 / leaderboadButtonAR), Screen.height * 0.1f);
        if (GUI.Button(new Rect((Screen.width - width) / 2, Screen.height * 0.15f, width, height), leaderboardBtn, new GUIStyle())) {
            Debug.Log("Game Center Leaderboard");
        }

        // The panel starts at 30% of the screen height, under a 5-pixel white strip.
        area.y = Screen.height * 0.3f;
        GUI.DrawTexture(new Rect(0, area.y, Screen.width, 5), whiteSwatch, ScaleMode.StretchToFill);
        area.y += 5;
        GUI.DrawTexture(new Rect(0, area.y, Screen.width, Screen.height * 0.7f), infoBG, ScaleMode.StretchToFill);
        // The two tabs split the width into halves. The 4-pixel gap between them is covered by the
        // divider, and the selected tab gets btnBGOn.
        var currentAR = new Rect(0, area.y, (Screen.width / 2) - 2, Screen.height * 0.1f);
        var totalAR = new Rect((Screen.width / 2) + 2, area.y, (Screen.width / 2) - 2, Screen.height * 0.1f);
        GUI.DrawTexture(currentAR, isCurrentGame == false ? btnBGOff : btnBGOn, ScaleMode.StretchToFill);
        GUI.DrawTexture(new Rect((Screen.width / 2) - 2, area.y, 4, Screen.height * 0.1f), btnDivider, ScaleMode.StretchToFill);
        GUI.DrawTexture(totalAR, isCurrentGame == false ? btnBGOn : btnBGOff, ScaleMode.StretchToFill);
        area.y += Screen.height * 0.1f;
        toggleBtnStyle.fontSize = (int)(Screen.height * 0.1f * 0.25f);
        // These buttons run after the tab backgrounds are drawn, so a click only changes the
        // highlight on a later pass.
        if (GUI.Button(currentAR, "CURRENT GAME", toggleBtnStyle)) {
            isCurrentGame = true;
        }
        if (GUI.Button(totalAR, "ALL GAMES", toggleBtnStyle)) {
            isCurrentGame = false;
        }

        float h = 0;
        float vOffset = 0;
        // The games-played row appears only in the all-games view. The current-game view gets a 2%
        // gap instead.
        if (isCurrentGame == false) {
            h = Screen.height * 0.1f;
            vOffset = h * 0.1f;
            whiteTextStyle.fontSize = (int)(h / 2);
            yellowTextStyle.fontSize = (int)(h / 2);
            GUI.Label(new Rect(0, area.y + vOffset, Screen.width * 0.32f, h), GameState.instance.getGamesPlayed().ToString(), yellowTextStyle);
            GUI.Label(new Rect(Screen.width * 0.35f, area.y + vOffset, Screen.width * 0.65f, h), "GAMES PLAYED", whiteTextStyle);
            area.y += Screen.height * 0.1f;
        }
        else {
            area.y += Screen.height * 0.02f;
        }

        float w = Screen.width * 0.9f;
        // In the all-games view, rows are shorter (8% against 10%) and spaced closer (padding 10%
        // against 12%), leaving room for the games-played row above.
        var areaHeight = isCurrentGame == false ? Screen.height * 0.08f : Screen.height * 0.1f;
        var xLabelOffset = (Screen.width - w) / 2;
        var vLabelOffset = Screen.width * 0.05f;
        var padding = isCurrentGame == false ? Screen.height * 0.1f : Screen.height * 0.12f;
        var headerOffset = xLabelOffset + vLabelOffset;
        var headerWidth = w * 0.7f;
        var statHeaderWidth = w * 0.2f;
        // The value column ends vLabelOffset (5% of screen width) inside the right edge of the row
        // box.
        var statOffset = xLabelOffset + w - vLabelOffset - statHeaderWidth;

        // vOffset is recomputed for the new row height, so text sits 10% of a row below the row's
        // top.
        vOffset = areaHeight * 0.1f;
        whiteTextStyle.fontSize = (int)(areaHeight / 2);
        yellowTextStyle.fontSize = (int)(areaHeight / 2);
        grayTextStyle.fontSize = (int)(areaHeight / 2);
        italicTextStyle.fontSize = (int)(areaHeight / 3);
        GUI.DrawTexture(new Rect(xLabelOffset, area.y, w, areaHeight), detailsBGSwatch, ScaleMode.StretchToFill);
        GUI.Label(new Rect(headerOffset, area.y + vOffset, headerWidth, areaHeight), isCurrentGame == false ? "RECORD" : "POINTS SCORED", whiteTextStyle);
        GUI.Label(new Rect(statOffset, area.y + vOffset, statHeaderWidth, areaHeight), isCurrentGame == false ? "11-7" : "24", yellowTextStyle);
        area.y += padding;
        GUI.DrawTexture(new Rect(xLabelOffset, area.y, w, areaHeight), detailsBGSwatch, ScaleMode.StretchToFill);
        GUI.Label(new Rect(headerOffset, area.y + vOffset, headerWidth, areaHeight), isCurrentGame == false ? "TOTAL POWER UPS" : "POWER UPS", whiteTextStyle);
        GUI.Label(new Rect(statOffset, area.y + vOffset, statHeaderWidth, areaHeight), isCurrentGame == false ? "27" : "4", yellowTextStyle);
        area.y += padding;
        GUI.DrawTexture(new Rect(xLabelOffset, area.y, w, areaHeight), detailsBGSwatch, ScaleMode.StretchToFill);
        GUI.Label(new Rect(headerOffset, area.y + vOffset, headerWidth, areaHeight), isCurrentGame == false ? "TOTAL INTERCEPTIONS" : "INTERCEPTIONS", whiteTextStyle);
        GUI.Label(new Rect(statOffset, area.y + vOffset, statHeaderWidth, areaHeight), isCurrentGame == false ? "12" : "0", yellowTextStyle);
        area.y += padding;
        // The last row is taller because it holds a second, "Attempted" line. Its labels use half
        // the row height.
        areaHeight = isCurrentGame == false ? Screen.height * 0.16f : Screen.height * 0.19f;
        GUI.DrawTexture(new Rect(xLabelOffset, area.y, w, areaHeight), detailsBGSwatch, ScaleMode.StretchToFill);
        GUI.Label(new Rect(headerOffset, area.y + vOffset, headerWidth, areaHeight / 2), "FIELD GOALS", whiteTextStyle);
        GUI.Label(new Rect(statOffset, area.y + vOffset, statHeaderWidth, areaHeight / 2), "2", yellowTextStyle);
        // Moves the cursor areaHeight - padding below the row's top. With an 800-pixel screen in
        // the all-games view that is 128 - 80 = 48 px, inside the 128-pixel box.
        area.y += areaHeight - padding;
        // The sub-label is indented by a further vLabelOffset under its heading.
        GUI.Label(new Rect(headerOffset + vLabelOffset, area.y + vOffset, headerWidth, areaHeight / 2), "Attempted", italicTextStyle);
        GUI.Label(new Rect(statOffset, area.y + vOffset, statHeaderWidth, areaHeight / 2), "3", grayTextStyle);
    }

    public void Main() {
    }
}
