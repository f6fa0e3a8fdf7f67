using System;
using UnityEngine;
/// <summary>
/// Serializable so Unity can edit cards in the Inspector; references and strings start null, num
/// and UIDint at zero, inPlay false.
/// </summary>
[Serializable()]
public class card
{
    public GameObject GameOb = default(GameObject);

    public int num = default(int);

    public bool inPlay = default(bool);

    public string UID = default(string);

    public int UIDint = default(int);

    /// <summary>
    /// CardImage is the thumbnail on the card, FullImage the larger view of the same artwork.
    /// </summary>
    public Texture CardImage = default(Texture);

    public Texture FullImage = default(Texture);

    public string ImageName = default(string);

    public string ImageDescription = default(string);

    public string ImageUrl = default(string);

    public string ArtistName = default(string);

    public string ArtistUrl = default(string);

    public string ArtistContact = default(string);

    public string PhotoCredit = default(string);

}
