// The example's typed commands (one a line), turned into what a finger would do on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityHost;

public static class Commands
{
    public const string Help =
        "click PATH | press PATH | drag PATH | swipe X Y left|right|up|down | tap X Y | type PATH TEXT\n" +
        "gui BUTTON-TEXT | guitype LABEL TEXT | scene NAME | wait SECONDS | show | quit";

    /// <summary>Runs one command line and returns what it prints.</summary>
    public static string Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return "";
        string rest = line.Trim().Substring(w[0].Length).Trim(), text;
        try
        {
            switch (w[0])
            {
                case "click": Engine.Send(Need(rest, out text), "OnClick"); break;
                case "press": Engine.Send(Need(rest, out text), "OnPress", true); Engine.Send(Need(rest, out text), "OnPress", false); break;
                case "drag": Engine.Send(Need(rest, out text), "OnDrag", Vector2.zero); break;
                case "type": Need(rest, out text).GetComponent<UIInput>().value = text; break;
                case "swipe":
                    string[] xyd = w[2].Split(' ');
                    Swipe(Cell(int.Parse(w[1]), int.Parse(xyd[0])), xyd[1]);
                    break;
                case "tap": Engine.Send(Cell(int.Parse(w[1]), int.Parse(w[2])).gameObject, "OnClick"); break;
                case "gui": Engine.PressGUI(rest); break;
                case "guitype": Engine.TypeGUI(w[1], w.Length > 2 ? w[2] : ""); break;
                case "scene": Engine.LoadScene(w[1]); break;
                case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture), true); return "";
                case "show": return Show();
                default: return Help;
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message;
        }
        Engine.Run(0.5f);
        return "ok";
    }

    /// <summary>The object at the longest path (names may hold spaces) that the words begin with; the words after it are the text.</summary>
    static GameObject Need(string words, out string text)
    {
        string[] w = words.Split(' ');
        for (int n = w.Length; n > 0; n--)
        {
            GameObject go = Engine.Find(string.Join(" ", w, 0, n));
            if (go != null)
            {
                text = string.Join(" ", w, n, w.Length - n);
                return go;
            }
        }
        throw new ArgumentException("no object " + words);
    }

    /// <summary>The Block of a board cell (x column, y row).</summary>
    public static Block Cell(int x, int y)
    {
        foreach (GameObject root in Engine.Roots)
            foreach (Block b in root.GetComponentsInChildren<Block>())
                if (b.boardPosition[0] == x && b.boardPosition[1] == y)
                    return b;
        throw new ArgumentException("no cell " + x + "," + y);
    }

    /// <summary>A press on the cell, then the finger leaves it one pixel toward the direction.</summary>
    public static void Swipe(Block cell, string direction)
    {
        Vector3 to;
        switch (direction)
        {
            case "left": to = new Vector3(-1, 0); break;
            case "right": to = new Vector3(1, 0); break;
            case "up": to = new Vector3(0, 1); break;
            case "down": to = new Vector3(0, -1); break;
            default: throw new ArgumentException("no direction " + direction);
        }
        Engine.SetMouse(Vector3.zero);
        Engine.Send(cell.gameObject, "OnPress", true);
        Engine.SetMouse(to);
        Engine.Send(cell.gameObject, "OnDragOut");
    }

    /// <summary>What the screen would show: the active labels with their text, and the board.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene " + Application.loadedLevelName);
        foreach (GameObject root in Engine.Roots)
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text))
                    sb.AppendLine(PathOf(label.transform) + ": " + label.text);
        GameManager gm = Auxfun.gm;
        if (gm != null && gm.board != null)
        {
            // One line a row, top row first; a cell is its fish colour, or a letter for a special piece.
            for (int y = gm.boardHeight - 1; y >= 0; y--)
            {
                for (int x = 0; x < gm.boardWidth; x++)
                {
                    Board b = gm.board[x, y];
                    sb.Append(!b.isFilled ? " ." : b.piece.pd.isSpecial ? " " + b.piece.pd.GetType().Name[0] : " " + b.piece.slotNum);
                }
                sb.AppendLine();
            }
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>The path that finds the object: the second and later of same-named siblings get their number, "Name[2]".</summary>
    public static string PathOf(Transform t)
    {
        if (t.parent == null)
            return t.gameObject.name;
        int n = 0;
        foreach (Transform k in t.parent)
        {
            if (k.name == t.name)
                n++;
            if (k == t)
                break;
        }
        return PathOf(t.parent) + "/" + t.gameObject.name + (n > 1 ? "[" + n + "]" : "");
    }
}
