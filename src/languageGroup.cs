/*
 * Holds the game's display strings as serializable fields, so a whole set can be edited in the
 * Unity Inspector or swapped at once. The set covers the title, menu and help text, score and
 * statistics labels, and navigation and contact labels.
 */
using System;
using UnityEngine;
[Serializable()]
public class languageGroup
{
    public string gameName;

    public string menuText;

    public string menuOpt1;

    public string menuOpt2;

    public string menuOpt3;

    public string menuArtList;

    public string menuHelp;

    public string helpText;

    public string close;

    public string moves;

    public string timePassed;

    public string scoreLabel;

    public string numOfMatches;

    public string numOfAttempts;

    public string timeTaken;

    public string totalScore;

    public string playAgain;

    public string back;

    public string webSite;

    public string contact;

    public string commissions;

}
