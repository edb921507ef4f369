using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the scene "Game", presses the start button as a player would, and plays for the game seconds
/// given on the command line, printing the score, coin and strike labels once a game second. Just
/// before the ball reaches a pin set, it knocks a seeded number of its pins down.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
        GameManager gameManager = GameScene.Start();
        var pins = new System.Random(1);
        PinManager knocked = null;
        for (int second = 1; second <= seconds; second++)
        {
            Engine.Run(1, () =>
            {
                PinManager box = Bowler.PinSetAhead(gameManager, 0);
                if (box != null && box != knocked && Bowler.Trigger(box) < gameManager.player.position.z + 2)
                {
                    Bowler.KnockDown(box, pins.Next(11));
                    knocked = box;
                }
                return false;
            });
            Console.WriteLine("{0,4}s  score {1,6}  coins {2,4}  strikes {3,3}", second, gameManager.scoreLabel.text, gameManager.coinLabel.text, gameManager.totalStrikeCountLabel.text);
        }
    }
}
