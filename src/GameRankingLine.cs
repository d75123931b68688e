/*
 * Fills one row of the game ranking with a player's name, rounds won and total brains, all drawn
 * in that player's zombie color.
 */
using UnityEngine;

public class GameRankingLine : MonoBehaviour {
    public tk2dTextMesh playerName;
    public tk2dTextMesh rounds;
    public tk2dTextMesh brains;

    public void SetPlayer(HHZ.Player player, int rank) {
        Color   color = player.zombie.originalColor;
        SetText(playerName, player.playerName, color);
        SetText(rounds, player.gameStats[GameMode.Stat.ROUNDS_WON].ToString(), color);
        SetText(brains, player.gameStats[GameMode.Stat.BRAINS_EATEN].ToString(), color);
    }
   
    void SetText(tk2dTextMesh mesh, string text, Color color) {
        mesh.text = text;
        mesh.color = color;
        // Commit applies the new text and color to the tk2d mesh.
        mesh.Commit();
    }
}
