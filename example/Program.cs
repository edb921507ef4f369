using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene "Game", presses the start button as a player would, and plays for the game seconds
/// given on the command line, printing the score, coin and strike labels once a game second.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
        GameManager gameManager = GameScene.Start();
        for (int second = 1; second <= seconds; second++)
        {
            Engine.Run(1);
            Console.WriteLine("{0,4}s  score {1,6}  coins {2,4}  strikes {3,3}", second, gameManager.scoreLabel.text, gameManager.coinLabel.text, gameManager.totalStrikeCountLabel.text);
        }
    }
}
