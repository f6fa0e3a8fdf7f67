using System;
using UnityEngine;
/// <summary>
/// Serializable so Unity can show and save each language's strings in the Inspector; every field
/// starts null until assigned there.
/// </summary>
[Serializable()]
public class languageGroup
{
    public string gameName = default(string);

    public string menuText = default(string);

    public string menuOpt1 = default(string);

    public string menuOpt2 = default(string);

    public string menuOpt3 = default(string);

    public string menuArtList = default(string);

    public string menuHelp = default(string);

    /// <summary>
    /// Swapping languages means filling a second instance with the same fields, so a missing entry
    /// stays null rather than falling back to another language.
    /// </summary>
    public string helpText = default(string);

    public string close = default(string);

    public string moves = default(string);

    public string timePassed = default(string);

    public string scoreLabel = default(string);

    public string numOfMatches = default(string);

    public string numOfAttempts = default(string);

    public string timeTaken = default(string);

    public string totalScore = default(string);

    public string playAgain = default(string);

    public string back = default(string);

    public string webSite = default(string);

    public string contact = default(string);

    public string commissions = default(string);

}
