/*
 * Plain holder for a message's text, time and colour.
 */
using UnityEngine;
public class ShowTextMessage    
{
    public string Message { get; set; }
    public float Time { get; set; }
    public Color Color { get; set; }
}
