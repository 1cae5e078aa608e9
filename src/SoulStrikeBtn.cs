/*
 * Places the soul strike GUI button and its icon at the screen's left edge and tracks presses on
 * it. Start looks up both textures by object name, resizes the group and centers the icon on the
 * button. Update highlights the button while a fire or jump button is held over it and clears
 * isReady on that press. setReady lets other code set the flag again.
 */
using UnityEngine;

public class SoulStrikeBtn : MonoBehaviour
{
    public static SoulStrikeBtn strkBtn;

    public bool isReady = false;
    private GUITexture soulStrk = null;
    private GUITexture soulStrkIco = null;
    private bool isReleased = true;
    private Color curCol;
    private Color markedC;

    void Awake()
    {
        strkBtn = this;
    }

    void Start()
    {
        soulStrk = GameObject.Find("guiSoulStrk").GetComponent<GUITexture>();
        soulStrkIco = GameObject.Find("guiSoulStrkIco").GetComponent<GUITexture>();

        Utils.ResizeGUITexturesInGroup(gameObject, WarcherGame.scrHeight);

        float sWidth, sHeight;
        float xPos, yPos;

        sWidth = soulStrk.pixelInset.width;
        sHeight = soulStrk.pixelInset.height;

        // The button's bottom sits 1.8 of its heights below the top edge. Example with a
        // 1000-pixel screen, a button 120 wide and 100 high and a 40x40 icon: the button y is 820,
        // its center is (60, 870), so the icon is placed at (40, 850).
        yPos = Screen.height - (sHeight * 1.8f);
        xPos = 0;
        soulStrk.pixelInset = new Rect(xPos, yPos, sWidth, sHeight);

        yPos += (sHeight / 2);
        xPos = sWidth / 2;

        sWidth = soulStrkIco.pixelInset.width;
        sHeight = soulStrkIco.pixelInset.height;

        xPos -= (sWidth / 2);
        yPos -= sHeight / 2;
        soulStrkIco.pixelInset = new Rect(xPos, yPos, sWidth, sHeight);

        markedC = Color.white;
        curCol = soulStrk.color;
    }


    void Update()
    {

        bool pressed;

        pressed = Input.GetButton("Fire1");
        pressed |= Input.GetButton("Fire2");
        pressed |= Input.GetButton("Jump");

        bool releasedA;

        releasedA = Input.GetButtonUp("Fire1");
        releasedA |= Input.GetButtonUp("Fire2");
        releasedA |= Input.GetButtonUp("Jump");

        if (soulStrk.HitTest(Input.mousePosition))
        {
            // isReleased makes a held button count as one press; only a release while the pointer
            // is over the button sets it back and restores the original color.
            if (pressed && isReleased)
            {
                isReleased = false;
                soulStrk.color = markedC;
                if (isReady)
                {
                    isReady = false;
                }
            }
            if (releasedA)
            {
                soulStrk.color = curCol;
                isReleased = true;
            }
        }

    }

    public void setReady(bool _ready)
    {
        isReady = _ready;
    }

    void OnDestroy()
    {
        strkBtn = null;
    }
}
