using UnityEngine;

/// <summary>
/// Applies the same colour and text to every listed label once, at start.
/// </summary>
public class MojiColor : MonoBehaviour
{

    [SerializeField]
    private UILabel[] mojis;
    [SerializeField]
    private string name;
    [SerializeField]
    private Color col;

    // Use this for initialization
    void Start()
    {
        foreach (var moji in mojis)
        {
            moji.color = col;
            moji.text = name;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
