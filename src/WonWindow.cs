/*
 * Draws the victory window with immediate-mode GUILayout. The left column shows duration, life
 * remaining and coin reward, and the right column shows max combo, kicks and XP. A continue button
 * hides the window and calls the controller's CloseGame. Every size is a design value multiplied
 * by the inherited ratio, so the layout scales together.
 */
using UnityEngine;

public class WonWindow : BaseWindow
{
    #region Constructors

    /// <summary>
    /// Supplies localized strings, match statistics, value styles and the coin and XP icons.
    /// </summary>
    private GameController controller;

    public WonWindow(Rect rect, GameController controller)
        : base(rect)
    {
        this.controller = controller;

        // Applies to the inherited label style used for captions; values use the controller's
        // frameLabelStyle instead.
        labelStyle.alignment = TextAnchor.MiddleLeft;
    }

    #endregion

    /// <summary>
    /// Runs on every GUI pass, so each BeginArea/BeginHorizontal needs its matching End call in the
    /// same pass, or GUILayout reports mismatched layout groups.
    /// </summary>
    public override void drawContent(int windowID)
    {
        // Set on each draw, so the caption follows the current language table.
        caption = controller.Lang.GetString("won");

        // Left column: x 10, y 67, 240 wide, 412 tall, all scaled; at ratio 2 this becomes (20,
        // 134, 480, 824).
        GUILayout.BeginArea(new Rect(10 * ratio, 67 * ratio, 240 * ratio, 412 * ratio));
        {
            // Time
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(controller.Lang.GetString("duration"), labelStyle,
                                GUILayout.Width(160 * ratio),
                                GUILayout.Height(57 * ratio));

                // A 160 label plus a 70 value leaves 10 of the 240 width, which this space
                // absorbs, so values sit on the right edge.
                GUILayout.FlexibleSpace();

                GUILayout.Label(FormattedDuration(controller.PlayingDelta), controller.frameLabelStyle,
                                GUILayout.Width(70 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(10 * ratio);

            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(controller.Lang.GetString("life_remaining"), labelStyle,
                                GUILayout.Width(160 * ratio),
                                GUILayout.Height(57 * ratio));

                GUILayout.FlexibleSpace();

                // LifeRatioRemaining is scaled to percent and rounded: 0.456 gives 45.6, which
                // shows as "46%". Mathf.RoundToInt sends exact halves to the even number, so 0.125
                // shows "12%".
                GUILayout.Label(Mathf.RoundToInt(controller.Player.LifeRatioRemaining * 100) + "%", controller.frameLabelStyle,
                                GUILayout.Width(70 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(10 * ratio);

            // Coins
            GUILayout.BeginHorizontal();
            {
                // This row uses a narrower 120 caption with a 100 value, so 20 units remain for
                // the flexible space.
                GUILayout.Label(controller.Lang.GetString("reward"), labelStyle,
                                GUILayout.Width(120 * ratio),
                                GUILayout.Height(57 * ratio));

                GUILayout.FlexibleSpace();

                // GUIContent pairs the text with the coin icon; the leading space and "+" put "
                // +50" beside the icon for a reward of 50.
                GUILayout.Label(new GUIContent(" +" + controller.Reward, controller.i_coins), controller.frameLabelStyle,
                                GUILayout.Width(100 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndArea();

        // Right column: same top and size as the left column, starting at x 300.
        GUILayout.BeginArea(new Rect(300 * ratio, 67 * ratio, 240 * ratio, 412 * ratio));
        {
            // Max combo
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(controller.Lang.GetString("max_combo"), labelStyle,
                                GUILayout.Width(160 * ratio),
                                GUILayout.Height(57 * ratio));

                GUILayout.FlexibleSpace();

                // Appending string.Empty turns the integer into label text.
                GUILayout.Label(controller.Player.MaxCombo + string.Empty, controller.frameLabelStyle,
                                GUILayout.Width(70 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(10 * ratio);

            // Kicks
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(controller.Lang.GetString("kicks"), labelStyle,
                                GUILayout.Width(160 * ratio),
                                GUILayout.Height(57 * ratio));

                GUILayout.FlexibleSpace();

                GUILayout.Label(controller.Player.Kicks + string.Empty, controller.frameLabelStyle,
                                GUILayout.Width(70 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(10 * ratio);

            // XP
            GUILayout.BeginHorizontal();
            {
                GUILayout.Label(controller.Lang.GetString("xp_points"), labelStyle,
                                GUILayout.Width(120 * ratio),
                                GUILayout.Height(57 * ratio));

                GUILayout.FlexibleSpace();

                GUILayout.Label(new GUIContent(" +" + controller.XpPoints, controller.i_xp), controller.frameLabelStyle,
                                GUILayout.Width(100 * ratio),
                                GUILayout.Height(57 * ratio));
            }
            GUILayout.EndHorizontal();
        }
        GUILayout.EndArea();

        // Button area spans x 145 to 405 and y 278 to 335 before scaling, matching the button's
        // own 260 by 57 size.
        GUILayout.BeginArea(new Rect(145 * ratio, 278 * ratio, 260 * ratio, 57 * ratio));
        {
            // Button returns true only on the GUI pass where the click happens.
            if (GUILayout.Button(controller.Lang.GetString("continue"),
                                 GUILayout.Width(260 * ratio),
                                 GUILayout.Height(57 * ratio)))
            {
                // Showing is inherited and clearing it hides this window; control then passes to
                // the controller's CloseGame.
                Showing = false;
                controller.CloseGame();
            }
        }
        GUILayout.EndArea();
    }
}
