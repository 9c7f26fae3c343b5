/*
 * Holds an image, a button and an int value, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftItemScript : MonoBehaviour
{
    public Image faceImage;
    public Button button;
    public int itemValue;
}
