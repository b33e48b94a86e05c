// Prints what the screen shows: every panel that shows with its active texts and buttons, the
// board while a game shows, the tips, the clips that are playing and the mixer's levels.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class ScreenText
{
    private static bool IsPanel(GameObject go) => go.GetComponent<UIBase>() != null || go.GetComponent<LogoShow>() != null;

    private static bool Shows(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0) return false;
        }
        return true;
    }

    /// <summary>Every active object.</summary>
    public static List<Transform> All() => Object.FindObjectsOfType<Transform>().ToList();

    /// <summary>The button on the active object NAME or path a/b; one whose press can land first.</summary>
    public static Button FindButton(string name) =>
        All().Where(t => t.gameObject.activeInHierarchy && ("/" + Path(t)).EndsWith("/" + name))
            .Select(t => t.GetComponent<Button>()).Where(b => b != null)
            .OrderBy(b => b.Blocked() == null ? 0 : 1).FirstOrDefault();

    private static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    public static string Print()
    {
        var screen = new StringBuilder($"== screen at {Time.time:0.0} s\n");
        var all = All();
        var gaming = Object.FindObjectOfType<Gaming>();
        foreach (var panel in all.Select(t => t.gameObject).Where(go => IsPanel(go) && Shows(go)))
        {
            screen.Append("panel ").Append(panel.name).Append('\n');
            Widgets(panel.transform, screen);
        }

        if (gaming != null && Shows(gaming.gameObject))
        {
            screen.Append("board\n");
            var matrix = MonoSingle<GameTileManager>.I.Matrix;
            for (int row = 0; row < GameConst.Rows; row++)
            {
                screen.Append(' ').Append(string.Join(" ", Enumerable.Range(0, GameConst.Columns)
                    .Select(col => matrix[row, col]?.Level ?? 0))).Append('\n');
            }
            int deletable = matrix.Cast<Item>().Count(i => i != null && i.Tile.GetComponentsInChildren<Button>().Any(b => b.gameObject.activeInHierarchy));
            if (deletable > 0) screen.Append($"delete buttons on {deletable} cards\n");
        }

        foreach (var tip in all.Select(t => t.GetComponent<TipItem>()).Where(t => t != null && t.gameObject.activeInHierarchy))
        {
            screen.Append($"tip \"{tip.GetComponentsInChildren<Text>()[0].text}\"\n");
        }
        foreach (var source in all.Select(t => t.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying))
        {
            screen.Append($"playing {source.clip.name} on {source.outputAudioMixerGroup?.name}\n");
        }
        int units = all.Count(t => t.GetComponent<AudioUnit>() != null && t.gameObject.activeInHierarchy);
        if (units > 0) screen.Append($"audio units in use {units}\n");
        screen.Append("mixer");
        foreach (var level in new[] { "Main", "Music", "UISFX" })
        {
            if (SceneBuilder.Mixer.GetFloat(level, out float db)) screen.Append($" {level}={db:0.##}");
        }
        return screen.Append('\n').ToString();
    }

    private static void Widgets(Transform t, StringBuilder screen)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i).gameObject;
            if (!child.activeInHierarchy || IsPanel(child) || child.GetComponent<TileItem>() != null) continue;
            var text = child.GetComponent<Text>();
            if (text != null && text.text.Length > 0) screen.Append($"  {child.name}=\"{text.text}\"\n");
            var image = child.GetComponent<Image>();
            if (image != null && image.sprite != null) screen.Append($"  {child.name}<{image.sprite.name}>\n");
            var slider = child.GetComponent<Slider>();
            if (slider != null) screen.Append($"  {child.name}={slider.value:0.##}\n");
            var button = child.GetComponent<Button>();
            if (button != null) screen.Append(button.Blocked() == null ? $"  [{child.name}]\n" : $"  [{child.name} off]\n");
            Widgets(child.transform, screen);
        }
    }
}
