/*
 * Holds one card's data in a plain serializable class rather than a component, so Unity serializes
 * it inside a MonoBehaviour field that holds it.
 */
using System;
using UnityEngine;
[Serializable()]
public class card
{
    public GameObject GameOb;

    public int num;

    public bool inPlay;

    public string UID;

    public int UIDint;

    public Texture CardImage;

    public Texture FullImage;

    public string ImageName;

    public string ImageDescription;

    public string ImageUrl;

    public string ArtistName;

    public string ArtistUrl;

    public string ArtistContact;

    public string PhotoCredit;

}
