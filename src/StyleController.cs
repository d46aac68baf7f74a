/*
 * Drives the ball customisation screen. It turns a saved inventory string into paged grids of
 * owned and not-owned icons, and applies the chosen body, eyes, mouth, hat and trail to a display
 * image. It also copies the saved choices onto the in-game ball and an optional second ball.
 * produceInventory merges the eye and mouth sprites into one accessories array, so every accessory
 * index, stored or global, counts eyes first and mouths after. One global index, bodies then
 * accessories then hats, drives unlocking, the new-item caption popup and icon lookup. Selections
 * are written into the GameController's index fields, which spriteSetter later reads back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StyleController : MonoBehaviour {

    public Sprite defaultBall;
    public Sprite defaultSprite;
    public Sprite[] bodies;
    /// <summary>
    /// Built by mergeArrays from all eye sprites followed by all mouth sprites. With 3 eyes and 2
    /// mouths it holds [e0, e1, e2, m0, m1], so the second mouth is index 4. It stays null until
    /// produceInventory runs.
    /// </summary>
    private Sprite[] accessories;
    public Sprite[] accessories_eyes;
    public Sprite[] accessories_mouth;
    public Sprite[] hats;
    public GameObject[] trails;

    /// <summary>
    /// Scene object whose GameController component Start stores in gc; selections are written into
    /// that controller's index fields.
    /// </summary>
    public GameObject GC;
    private GameController gc;
    public GameObject ball;

    public GameObject tempBall;
    public GameObject displayBall;

    //caption information
    public Image newItem;
    public Text caption;
    public GameObject itemPanelController;

    private HighScorePanel hsp;

    /// <summary>
    /// Renderers found by child position under tempBall: child 0 is the accessory holder, with eyes
    /// at its child 0 and mouth at its child 1. Child 1 is the hat and child 2 is the trail holder.
    /// </summary>
    private SpriteRenderer tmpBallSR;
    private SpriteRenderer tmpBallAccessorySR;
    private SpriteRenderer tmpBallAccessorySR_eyes;
    private SpriteRenderer tmpBallAccessorySR_mouth;
    private GameObject tmpBallAccessoryGO_trail;
    private SpriteRenderer tmpBallHatSR;

    /// <summary>
    /// Same child layout as the tempBall renderers above, taken from ball.
    /// </summary>
    private SpriteRenderer ballSR;
    private SpriteRenderer ballAccessorySR;
    private SpriteRenderer ballAccessorySR_eyes;
    private SpriteRenderer ballAccessorySR_mouth;
    private GameObject ballAccessoryGO_trail;
    private SpriteRenderer ballHatSR;

    /// <summary>
    /// Images on displayBall, whose child order differs from the balls: child 0 is the hat, and
    /// child 1 is the accessory holder with eyes and mouth as its children 0 and 1. Child 2 is the
    /// trail holder.
    /// </summary>
    private Image dbBody;
    private Image dbAccessorySR;
    private Image dbAccessorySR_eyes;
    private Image dbAccessorySR_mouth;
    private GameObject dbAccessoryGO_trail;
    private Image dbHatSR;


    /// <summary>
    /// Page templates: DisplayIcons clones each one once per 20 icons and places the clones as
    /// siblings after it, which is why unlocking counts pages from sibling index 1.
    /// </summary>
    public GameObject ballsContent;
    public GameObject accessoriesContent;
    public GameObject hatsContent;

    public GameObject iconBallFiller;
    public GameObject iconAccessoryFiller;
    public GameObject iconHatFiller;

    public GameObject ballsScroller;
    public GameObject accessoriesScroller;
    public GameObject hatsScroller;
    public GameObject trailsScroller;

    public GameObject buttonSet;
    public GameObject contentButtons;
    /// <summary>
    /// Images of the category tab buttons in child order; HighlightTitle matches their position
    /// against currentContent.
    /// </summary>
    private Image[] allContentButtonImages;

    private float w;
    private float h;
    private float posX;
    private float posY;

    /// <summary>
    /// Ownership flags parallel to bodies, the merged accessories and hats, filled by
    /// produceInventory.
    /// </summary>
    private bool[] inventorySkins;
    private bool[] inventoryAccessories;
    private bool[] inventoryHats;

    [SerializeField]
    private GameObject styleMasterPanel;
    /// <summary>
    /// Category shown, as the int value of SwipeScript.listOfItems; it starts at 0, so Start
    /// highlights the first tab.
    /// </summary>
    private int currentContent;

    private GameObject[] subParents;
    private int numOfSubParents = 3;

    /// <summary>
    /// Captions for the new-item popup, parallel to bodies by index; entry 0 is empty.
    /// </summary>
    private string[] bodiesText = new string[] {
        string.Empty,
        "I'm magic. I swear. You don't need to shake me.",
        "Home run.",
        "Like a dinosaur egg, but also not.",
        "Nothing_but_net.jpeg.",
        "Colourful and bouncy.",
        "Light side... dark side... I'm basically Star Wars.",
        "How am I alive?",
        "It's red... it's round... and now it's yours.",
        "Sparkly and grey.",
        "01010011 01101101 01100001 01101100 01101100 00100000 01000010 01100001 01101100 01101100.",
        "Eight in one.",
        "I am delicious.",
        "If it's good enough for Saturn, it's good enough for you.",
        "Target. The archery thing. Not the brand. (please don't sue)",
        "Radioactive... radioactive...",
        "Two hemispheres, one ball.",
        "I'm a mess. A colourful mess.",
        "Swirley.",
        "Spooky. Scary.",
        "If I was on a bus I'd go round, and round.",
        "Cheesey.",
        "I feel out of place.",
        "ROY G. BIV",
        "Because who needs insides?",
        "Swarm of something... bees, maybe? Does it really matter?",
        "Such ninja. Much star. Wow.",
        "Cheese, Gromit!",
        "Pick me! I'm used to avoiding the edges!",
        "I'm empty inside. #nihilism #thevoid",
        "50% visible. 100% worth it.",
        "Perfect for Easter.",
        "MOO!",
        "I am the erythrocyte.",
        "You ain't winnin' if you ain't spinnin'. - Abe Lincoln.",
        "None of the items really work with me...",
        "I'm accurate once a day. Be better than me.",
        "Spikey, explodey, under-water-..ey.. fun for ages 8+.",
        "You may also know me as <3.",
        "T?... Time to... leave?"
    };

    /// <summary>
    /// Parallel to the merged accessories array, eyes first then mouths.
    /// </summary>
    private string[] accessoriesText = new string[] {
        string.Empty,
        "I can't see without my glasses.",
        "Kawaii desu.",
        "Rated arrrrrr.",
        "Deal with it.",
        "Show off your inner bourgeois.",
        "Fly boi.",
        "It's called fashion. Heard of it?",
        "#relatable.",
        "If you like money then you'll love this.",
        "Angerey.",
        "Meow.",
        "Everyone digs scars.",
        "I'm just resting my eyes.",
        "I've been awake for 72 hours :').",
        "One is enough.",
        "*Squints*.",
        "Birb. Or Snowman?",
        "><.",
        "^^.",
        "Say cheese.",
        "Terrifying, or adorable?",
        "I'm ready!",
        "Ma'am.",
        "Not 100% sure what I was going for here.",
        ":P.",
        "Angerey mouth.",
        "Not much happens 'round these here parts.",
        "That 70's charm.",
        ":D.",
        ":3.",
        ":O.",
        "Sabretooth walrus.",
        "Everything's better with a beard.",
        "Mwa.",
        "Sorry I can't talk right now.",
        "I feel uneasy.",
        "Handsome.",
        "Ssssssssssssssss.",
		"Stern, but fair."
    };

    /// <summary>
    /// Parallel to hats by index.
    /// </summary>
    private string[] hatsText = new string[] {
        string.Empty,
        "Thank you for playing.",
        "Halo... except not the game.",
        "Your majesty.",
        "Straw hats: stylish and sustainable.",
        "Ears or horns? Kinda looks like both. Use as you wish.",
        "Colourful and warm.",
        "Merry high def Christmas.",
        "The last ball bender.",
        "*tips, me*.",
        "They keep the world turning.",
        "Fam.",
        "Top, hat.",
        "Time to let Lucifer.",
        "I'm a force field, but I offer ZERO protection. lmao.",
        "If anything I make playing more difficult.",
        "There's no shame in it.",
        "Daaaammmmm.",
		"Let the world know the truth.",
		"You have unlocked every item! I am proud of you! You are a Small Ball MASTER! I'm sure your life is now complete."
    };

    void Awake() {
    }

    /// <summary>
    /// Caches the tab images and every renderer or image the style methods write to; spriteSetter
    /// waits until gc and ballSR are set here.
    /// </summary>
    void Start () {

        allContentButtonImages = new Image[contentButtons.transform.childCount];
        for (int i = 0; i < contentButtons.transform.childCount; i++) {
            allContentButtonImages[i] = contentButtons.transform.GetChild(i).GetComponent<Image>();
        }
        // Tints the tab for currentContent, which is 0 at this point.
        HighlightTitle();
        subParents = new GameObject[numOfSubParents];

        hsp = itemPanelController.GetComponent<HighScorePanel>();
        gc = GC.GetComponent<GameController>();

        tmpBallSR = tempBall.GetComponent<SpriteRenderer>();
        tmpBallAccessorySR = tempBall.transform.GetChild(0).GetComponent<SpriteRenderer>();
        tmpBallAccessorySR_eyes = tempBall.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        tmpBallAccessorySR_mouth = tempBall.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>();
        tmpBallHatSR = tempBall.transform.GetChild(1).GetComponent<SpriteRenderer>();
        tmpBallAccessoryGO_trail = tempBall.transform.GetChild(2).gameObject;
        
        ballSR = ball.GetComponent<SpriteRenderer>();
        ballAccessorySR = ball.transform.GetChild(0).GetComponent<SpriteRenderer>();
        ballAccessorySR_eyes = ball.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        ballAccessorySR_mouth = ball.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>();
        ballHatSR = ball.transform.GetChild(1).GetComponent<SpriteRenderer>();
        ballAccessoryGO_trail = ball.transform.GetChild(2).gameObject;


        dbBody = displayBall.GetComponent<Image>();
        dbAccessorySR = displayBall.transform.GetChild(1).GetComponent<Image>();
        dbAccessorySR_eyes = displayBall.transform.GetChild(1).GetChild(0).GetComponent<Image>();
        dbAccessorySR_mouth = displayBall.transform.GetChild(1).GetChild(1).GetComponent<Image>();
        dbHatSR = displayBall.transform.GetChild(0).GetComponent<Image>();
        dbAccessoryGO_trail = displayBall.transform.GetChild(2).gameObject;


        // Icon size read from the ball icon template, used by DisplayIcons.
        RectTransform rt = iconBallFiller.transform.GetComponent<RectTransform>();
        w = rt.rect.width;
        h = rt.rect.height;
        Debug.Log(string.Format("w: {0}, h: {1}, posX: {2}, posY: {3}", w, h, posX, posY));
    }

    /// <summary>
    /// Builds one paged icon grid per category; each call reads its ownership array, so
    /// produceInventory fills those arrays first.
    /// </summary>
    private void InitialiseInventory() {
        DisplayIcons(ballsContent, iconBallFiller, bodies, inventorySkins);
        DisplayIcons(accessoriesContent, iconAccessoryFiller, accessories, inventoryAccessories);
        DisplayIcons(hatsContent, iconHatFiller, hats, inventoryHats);
    }

    private void MergeArrays() {
        mergeArrays();
    }

    /// <summary>
    /// Copies eyes then mouths into a fresh accessories array; because it runs on every
    /// produceInventory, it rebuilds the array rather than appending.
    /// </summary>
    private void mergeArrays() {
        int CombinedLength = accessories_eyes.Length + accessories_mouth.Length;
        List<Sprite> combinedList = new List<Sprite>(CombinedLength);
        for (int i = 0; i < accessories_eyes.Length; i++) {
            combinedList.Add(accessories_eyes[i]);
        }
        
        for (int i = 0; i < accessories_mouth.Length; i++) {
            combinedList.Add(accessories_mouth[i]);
        }

        accessories = new Sprite[combinedList.Count];
        for (int i = 0; i < combinedList.Count; i++) {
            accessories[i] = combinedList[i];
        }
    }

    /// <summary>
    /// Parses the saved inventory string: the first bodies.Length characters are skins, the next
    /// accessories.Length are accessories and the last hats.Length are hats. A '0' marks an item as
    /// not owned and any other character as owned; for hats, '2' also means not owned. With 3
    /// bodies, 4 accessories and 2 hats, "100"+"0110"+"21" gives skins [T,F,F], accessories
    /// [F,T,T,F] and hats [F,T]. Substring throws if the string is too short for these lengths.
    /// </summary>
    public void produceInventory(string inventoryString) {
        // Must come first, because accessories.Length sizes the array and the substring below.
        MergeArrays();

        inventorySkins = new bool[bodies.Length];
        inventoryAccessories = new bool[accessories.Length];
        inventoryHats = new bool[hats.Length];

        string subSkins = inventoryString.Substring(0, bodies.Length);
        string subAccessories = inventoryString.Substring(bodies.Length, accessories.Length);
        // Hats are read from the end of the string rather than straight after the accessories, so
        // any characters between the two blocks are skipped.
        string subHats = inventoryString.Substring(inventoryString.Length - hats.Length, hats.Length);

        for (int i = 0; i < subSkins	.Length; i++) {
            if (subSkins[i] == '0') {
                inventorySkins[i] = false;
            } else {
                inventorySkins[i] = true;
            }
        }

        for (int i = 0; i < subAccessories.Length; i++) {
            if (subAccessories[i] == '0') {
                inventoryAccessories[i] = false;
            } else {
                inventoryAccessories[i] = true;
            }
        }

        for (int i = 0; i < subHats.Length; i++) {
            if (subHats[i] == '0' || subHats[i] == '2') {
                inventoryHats[i] = false;
            } else {
                inventoryHats[i] = true;
            }
        }

        // Builds the icon grids; a second call clones another full set of pages and scroll
        // buttons.
        InitialiseInventory();
    }

    /// <summary>
    /// Applies a selection to the display ball and records it in the GameController. styleType 0 is
    /// body, 1 accessory, 2 hat and 3 trail. index is the position in that category's array, which
    /// for accessories is the merged one.
    /// </summary>
    public void setStyle(int styleType, int index) {
        Debug.Log(string.Format("style is: {0}, index is {1}", styleType, index));

        if (styleType == 0) {
            dbBody.sprite = bodies[index];
            gc.BallGraphicIndex = index;
        }

        if (styleType == 1) {
            // Index 0 means no accessory: eyes and mouth both show defaultSprite, and both stored
            // slots become 0.
            if (index == 0) {
                dbAccessorySR.sprite = defaultSprite;
                dbAccessorySR_eyes.sprite = defaultSprite;
                dbAccessorySR_mouth.sprite = defaultSprite;
                gc.BallAccessoryIndex[0] = index;
                gc.BallAccessoryIndex[1] = index;
			} else if (index <= accessories_eyes.Length - 1) {
                dbAccessorySR_eyes.sprite = accessories[index];
				gc.BallAccessoryIndex[0] = index;
			} else {
				dbAccessorySR_mouth.sprite = accessories[index];
				gc.BallAccessoryIndex[1] = index;
			}
		}

        if (styleType == 2) {
            if (index == 0) {
                // Hat index 0 shows defaultSprite, not hats[0].
                dbHatSR.sprite = defaultSprite;
            } else {
                dbHatSR.sprite = hats[index];
            }
            gc.BallHatIndex = index;
        }

        if (styleType == 3) {

            // Only the first child of the trail holder is removed. Destroy takes effect at the end
            // of the frame, so the old trail is still a child when the new one is added.
            if (dbAccessoryGO_trail.transform.childCount > 0) {
                GameObject tmp = dbAccessoryGO_trail.transform.GetChild(0).gameObject;
                if (tmp) {
                    Destroy(tmp);
                }
            }
            if (index == 0) {
                gc.BallAccessoryIndex[2] = index;
            } else {
                // Trail 0 leaves the holder empty; any other index clones trails[index] and keeps
                // its local transform.
                GameObject dummySelectionDisplay = Instantiate(trails[index]);
                dummySelectionDisplay.transform.SetParent(dbAccessoryGO_trail.transform, false);
                gc.BallAccessoryIndex[2] = index;
            }
        }
    }

    /// <summary>
    /// Clones iconFiller once per sprite into pages cloned from content, 20 icons per page, leaving
    /// only the first page active. Owned icons get their first child hidden and their Button
    /// enabled. After the loop, one copy of buttonSet goes under content's grandparent.
    /// </summary>
    private void DisplayIcons(GameObject content, GameObject iconFiller, Sprite[] sprites, bool[] isActive) {
        int colCount = 0;
        int rowCount = 0;
        float startX = posX;
        float startY = posY;
        GameObject subParent = null;
        for (int i = 0; i < sprites.Length; i++) {

            // A new page starts at i = 0, 20, 40 and so on, so 45 sprites give three pages of 20,
            // 20 and 5.
            if (i % 20 == 0) {
                subParent = Instantiate(content);
                subParent.transform.SetParent(content.transform.parent.transform, false);
                if (i != 0) {
                    subParent.SetActive(false);
                }
            }

            GameObject iconButton = Instantiate(iconFiller);
            iconButton.transform.SetParent(subParent.transform, false);
            Button iconbutton = iconButton.GetComponent<Button>();
            // overrideSprite shows the item sprite without changing the Image's own sprite.
            iconbutton.image.overrideSprite = sprites[i];
            // Icons not owned keep their first child visible and their Button as the template has
            // it.
            if (isActive[i]) {
                iconButton.transform.GetChild(0).gameObject.SetActive(false);
                iconbutton.enabled = true;
            }

            if (colCount < 4) {
                colCount++;
            } else {
                colCount = 0;
                rowCount++;
            }
            startX = startX + (w * colCount * 2.0f);
            startY = startY - (h * rowCount * 1.5f);
        }
        GameObject parent = content.transform.parent.parent.gameObject;
        GameObject scrollButtonHolder = Instantiate(buttonSet);
        scrollButtonHolder.transform.SetParent(parent.transform, false);
    }

    /// <summary>
    /// Unlocks one icon from a global index and shows the new-item popup. The local index is split
    /// into page and slot: local 45 goes 45 -&gt; 25 -&gt; 5 while the page index rises 1 -&gt; 2
    /// -&gt; 3. That gives slot 5 of the parent's child 3, the third page after the template at
    /// child 0.
    /// </summary>
    public void UnlockIcon(int index) {
        GameObject content = getContent(index);
        // This overload also fills the caption and opens the item panel.
        int i = new_indexToLocalIndex(index, content);
        int subParentIndex = 1;
        while (i >= 20) {
            i = i - 20;
            subParentIndex++;
        }
        Transform subParent = content.transform.parent.GetChild(subParentIndex);
        Transform imageChild = subParent.GetChild(i);
        imageChild.GetComponent<Button>().enabled = true;
        imageChild.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Sprite for a global index, with no popup.
    /// </summary>
    public Sprite GetIconImage(int index) {
        return new_indexToLocalIndex(index);
    }

    /// <summary>
    /// Same unlock as UnlockIcon, but the index helper used here shows no popup.
    /// </summary>
    public void UnlockIconOnLogin(int index) {
        GameObject content = getContent(index);
        int i = new_indexToLocalIndexOnLogin(index, content);
        int subParentIndex = 1;
        while (i >= 20) {
            i = i - 20;
            subParentIndex++;
        }
        Transform subParent = content.transform.parent.GetChild(subParentIndex);
        Transform imageChild = subParent.GetChild(i);
        imageChild.GetComponent<Button>().enabled = true;
        imageChild.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Same steps as UnlockIconOnLogin.
    /// </summary>
    public void UnlockIcon_NoPopup(int index) {
        GameObject content = getContent(index);
        int i = new_indexToLocalIndexOnLogin(index, content);
        int subParentIndex = 1;
        while (i >= 20) {
            i = i - 20;
            subParentIndex++;
        }
        Transform subParent = content.transform.parent.GetChild(subParentIndex);
        Transform imageChild = subParent.GetChild(i);
        imageChild.GetComponent<Button>().enabled = true;
        imageChild.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps a global index to its position inside its category: bodies keep it, accessories
    /// subtract bodies.Length and hats subtract both lengths. The hat range is measured from the
    /// end of gc.InventoryString, and an index in no range returns 0.
    /// </summary>
    private int new_indexToLocalIndexOnLogin(int index, GameObject content) {
        int newIndex = 0;
        int type = 0;
        if (index < bodies.Length) {
            newIndex = index;
        } else if (index >= bodies.Length && index < bodies.Length + accessories.Length) {
            newIndex = index - bodies.Length;
            type = 1;
        } else if (index >= gc.InventoryString.Length - hats.Length && index < gc.InventoryString.Length) {
            newIndex = index - bodies.Length - accessories.Length;
            type = 2;
        }

        return newIndex;
    }

    /// <summary>
    /// Same mapping as the OnLogin variant, then puts the item's sprite and quoted caption in the
    /// popup and opens it through HighScorePanel.PanelOn.
    /// </summary>
    private int new_indexToLocalIndex(int index, GameObject content) {
        int newIndex = 0;
        int type = 0;
        if (index < bodies.Length) {
            newIndex = index;
        } else if (index >= bodies.Length && index < bodies.Length + accessories.Length) {
            newIndex = index - bodies.Length;
            type = 1;
        } else if (index >= gc.InventoryString.Length - hats.Length && index < gc.InventoryString.Length) {
            newIndex = index - bodies.Length - accessories.Length;
            type = 2;
        }

        if (type == 0) {
            newItem.sprite = bodies[newIndex];
            // Adding the char '"' to a string concatenates, so the caption appears wrapped in
            // double quotes.
            caption.text = '"' + bodiesText[newIndex] + '"';
        } else if (type == 1) {
            newItem.sprite = accessories[newIndex];
            caption.text = '"' + accessoriesText[newIndex] + '"';
        } else if (type == 2) {
            newItem.sprite = hats[newIndex];
            caption.text = '"' + hatsText[newIndex] + '"';
        }
        hsp.PanelOn();

        return newIndex;
    }

    /// <summary>
    /// Sprite for a global index; values outside every range fall through to bodies[0].
    /// </summary>
    private Sprite new_indexToLocalIndex(int index) {
        int newIndex = 0;
        Sprite output = null;
        int type = 0;
        if (index < bodies.Length) {
            newIndex = index;
        } else if (index >= bodies.Length && index < bodies.Length + accessories.Length) {
            newIndex = index - bodies.Length;
            type = 1;
        } else if (index >= gc.InventoryString.Length - hats.Length && index < gc.InventoryString.Length) {
            newIndex = index - bodies.Length - accessories.Length;
            type = 2;
        }

        if (type == 0) {
            output = bodies[newIndex];
        } else if (type == 1) {
            output = accessories[newIndex];
        } else if (type == 2) {
            output = hats[newIndex];
        }

        return output;
    }

    /// <summary>
    /// Same steps as the two-argument new_indexToLocalIndex, without the content parameter.
    /// </summary>
    private int indexToLocalIndex(int index) {
        int newIndex = 0;
        int type = 0;
        if (index < bodies.Length) {
            newIndex = index;
        } else if (index >= bodies.Length && index < bodies.Length + accessories.Length) {
            newIndex = index - bodies.Length;
            type = 1;
        } else if (index >= gc.InventoryString.Length - hats.Length && index < gc.InventoryString.Length) {
            newIndex = index - bodies.Length - accessories.Length;
            type = 2;
        }

        if (type == 0) {
            newItem.sprite = bodies[newIndex];
            caption.text = '"' + bodiesText[newIndex] + '"';
        } else if (type == 1) {
            newItem.sprite = accessories[newIndex];
            caption.text = '"' + accessoriesText[newIndex] + '"';
        } else if (type == 2) {
            newItem.sprite = hats[newIndex];
            caption.text = '"' + hatsText[newIndex] + '"';
        }
        hsp.PanelOn();

        return newIndex;
    }

    /// <summary>
    /// Template for the category a global index belongs to; the unlock methods walk that template's
    /// parent to find its pages.
    /// </summary>
    private GameObject getContent(int index) {
        GameObject output = null;
        int type = GetRange(index);

        if (type == 0) {
            output = ballsContent;
        } else if (type == 1) {
            output = accessoriesContent;
        } else if (type == 2) {
            output = hatsContent;
        }
        return output;
    }

    /// <summary>
    /// Returns 0 for bodies, 1 for accessories and 2 for hats; any index outside the accessory and
    /// hat ranges counts as a body.
    /// </summary>
    private int GetRange(int index) {
        int type = 0;
        if (index >= bodies.Length && index < bodies.Length + accessories.Length) {
            type = 1;
        } else if (index >= gc.InventoryString.Length - hats.Length && index < gc.InventoryString.Length) {
            type = 2;
        }

        return type;
    }

    /// <summary>
    /// 0, 1 and 2 pick balls, accessories and hats, and other values do nothing; trails are only
    /// reached through ShowTrails.
    /// </summary>
    public void changeWindow(int i) {
        if (i == 0) {
            ShowBalls();
        } else if (i == 1) {
            ShowAccessories();
        } else if (i == 2) {
            ShowHats();
        }
    }

    /// <summary>
    /// Each Show method activates one scroller, tells the SwipeScript on styleMasterPanel which
    /// area is active, then retints the tabs.
    /// </summary>
    public void ShowBalls() {
        ballsScroller.SetActive(true);
        accessoriesScroller.SetActive(false);
        hatsScroller.SetActive(false);
        trailsScroller.SetActive(false);
        currentContent = (int)SwipeScript.listOfItems.balls;
        styleMasterPanel.GetComponent<SwipeScript>().setActiveArea(currentContent);
        HighlightTitle();
    }

    public void ShowAccessories() {
        ballsScroller.SetActive(false);
        accessoriesScroller.SetActive(true);
        hatsScroller.SetActive(false);
        trailsScroller.SetActive(false);
        currentContent = (int)SwipeScript.listOfItems.accessories;
        styleMasterPanel.GetComponent<SwipeScript>().setActiveArea(currentContent);
        HighlightTitle();
    }

    public void ShowHats() {
        ballsScroller.SetActive(false);
        accessoriesScroller.SetActive(false);
        hatsScroller.SetActive(true);
        trailsScroller.SetActive(false);
        currentContent = (int)SwipeScript.listOfItems.hats;
        styleMasterPanel.GetComponent<SwipeScript>().setActiveArea(currentContent);
        HighlightTitle();
    }

    public void ShowTrails() {
        ballsScroller.SetActive(false);
        accessoriesScroller.SetActive(false);
        hatsScroller.SetActive(false);
        trailsScroller.SetActive(true);
        currentContent = (int)SwipeScript.listOfItems.trails;
        styleMasterPanel.GetComponent<SwipeScript>().setActiveArea(currentContent);
        HighlightTitle();
    }

    /// <summary>
    /// Tints the tab at position currentContent and resets the rest to white, so tab child order
    /// must follow the listOfItems values.
    /// </summary>
    private void HighlightTitle() {
        for (int i = 0; i < allContentButtonImages.Length; i++) {
            if (i == currentContent) {
                allContentButtonImages[i].color = new Color(0.24f, 0.8f, 0.9f);
            } else {
                allContentButtonImages[i].color = Color.white;
            }
        }
    }

    /// <summary>
    /// Clears the body, accessory holder and hat images; eyes, mouth and trail are left as they
    /// were.
    /// </summary>
    public void UpdateSpriteDisplay() {
        dbBody.sprite = null;
        dbAccessorySR.sprite = null;
        dbHatSR.sprite = null;
    }

    /// <summary>
    /// Skipped when tempBall is missing or destroyed.
    /// </summary>
    public void SetTempBallTrailState(bool state) {
        if (tempBall) {
            tmpBallAccessoryGO_trail.SetActive(state);
        }
    }

    /// <summary>
    /// Runs spriteSetter as a coroutine so it can wait for Start.
    /// </summary>
    public void SetSprite() {
        StartCoroutine(spriteSetter());
    }

    /// <summary>
    /// Waits until Start has cached gc and ballSR, checking again after each 0.001 second wait. It
    /// then reads the stored body, eye, mouth, trail and hat indices and applies them to tempBall
    /// when present, to ball and to the display ball. Index 0 for eyes, mouth or hat means
    /// defaultSprite. Eye and mouth indices address the merged accessories array, so
    /// produceInventory must have built it.
    /// </summary>
    IEnumerator spriteSetter() {

        while (gc == null || ballSR == null) {
            yield return new WaitForSeconds(.001f);
        }


        int tmp_eyes = gc.BallAccessoryIndex[0];
        int tmp_mouth = gc.BallAccessoryIndex[1];
        int tmp_trail = gc.BallAccessoryIndex[2];
        int tmp_hat = gc.BallHatIndex;

        if (tempBall) {

            tmpBallSR.sprite = bodies[gc.BallGraphicIndex];
			if (tmp_eyes == 0) {
				tmpBallAccessorySR_eyes.sprite = defaultSprite;
			} else {
				tmpBallAccessorySR_eyes.sprite = accessories[tmp_eyes];
			}
            if (tmp_mouth == 0) {
                tmpBallAccessorySR_mouth.sprite = defaultSprite;
            } else {
                tmpBallAccessorySR_mouth.sprite = accessories[tmp_mouth];
            }
            // The old trail is replaced each time, and trail 0 leaves none.
            if (tmpBallAccessoryGO_trail.transform.childCount > 0) {
                Destroy(tmpBallAccessoryGO_trail.transform.GetChild(0).gameObject);
            }
            if (tmp_trail > 0) {
                GameObject dummySelectionDisplay = Instantiate(trails[tmp_trail]);
                dummySelectionDisplay.transform.SetParent(tmpBallAccessoryGO_trail.transform, false);
            }
            if (tmp_hat == 0) {
                tmpBallHatSR.sprite = defaultSprite;
            } else {
                tmpBallHatSR.sprite = hats[tmp_hat];
            }
        }


        ballSR.sprite = bodies[gc.BallGraphicIndex];
		if (tmp_eyes == 0) {
			ballAccessorySR_eyes.sprite = defaultSprite;
		} else {
			ballAccessorySR_eyes.sprite = accessories[tmp_eyes];
		}
		if (tmp_mouth == 0) {
			ballAccessorySR_mouth.sprite = defaultSprite;
		} else {
			ballAccessorySR_mouth.sprite = accessories[tmp_mouth];
		}
		if (ballAccessoryGO_trail.transform.childCount > 0) {
			Destroy(ballAccessoryGO_trail.transform.GetChild(0).gameObject);
		}
		if (tmp_trail > 0) {
			GameObject dummySelectionDisplay = Instantiate(trails[tmp_trail]);
			dummySelectionDisplay.transform.SetParent(ballAccessoryGO_trail.transform, false);
            // The ball's trail holder is switched off after a trail is added;
            // SetTempBallTrailState controls tempBall's holder.
            ballAccessoryGO_trail.SetActive(false);
        }
        if (tmp_hat == 0) {
            ballHatSR.sprite = defaultSprite;
        } else {
            ballHatSR.sprite = hats[tmp_hat];
        }


        dbBody.sprite = bodies[gc.BallGraphicIndex];
		if (tmp_eyes == 0) {
			dbAccessorySR_eyes.sprite = defaultSprite;
		} else {
			dbAccessorySR_eyes.sprite = accessories[tmp_eyes];
		}
		if (tmp_mouth == 0) {
			dbAccessorySR_mouth.sprite = defaultSprite;
		} else {
			dbAccessorySR_mouth.sprite = accessories[tmp_mouth];
		}
		// On the display ball, the old trail is only removed when a new one is chosen.
		if (tmp_trail > 0) {
			if (dbAccessoryGO_trail.transform.childCount > 0) {
				Destroy(dbAccessoryGO_trail.transform.GetChild(0).gameObject);
			}
			GameObject dummySelectionDisplay = Instantiate(trails[tmp_trail]);
			dummySelectionDisplay.transform.SetParent(dbAccessoryGO_trail.transform, false);
		}
		if (tmp_hat == 0) {
            dbHatSR.sprite = defaultSprite;
        } else {
            dbHatSR.sprite = hats[tmp_hat];
        }
        yield return null;
    }

    void Update () {
		
	}
}
