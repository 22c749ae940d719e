/// <summary>
/// Drives a title menu with four screens tracked by flags: the main list (usingMenu, index
/// controllerPos 0 to 3), save slot picking for continue or new game (saveSlotPos 1 to 3), a normal
/// or hardcore choice (choosePos 1 to 2), and options. Update reads controller axes, keyboard
/// buttons and Return each frame, moves the index of whichever screen is active, tints buttons on
/// press and acts on release. The turnOn and turnOff methods show or hide GUITextures and flip the
/// flags, and several of them end by redrawing highlights when the CheckForControllers coroutine
/// has seen a joystick. Picking a slot either loads it or, after a difficulty choice, resets its
/// PlayerPrefs keys and save file in newGame, then asks the fader object to load a scene.
/// </summary>
[System.Serializable]
public class menuManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Main-list buttons whose GUITexture components are toggled and tinted; controllerPos 0 to 3
    /// maps to continue, new game, options and quit.
    /// </summary>
    public UnityEngine.GameObject continueButton;
    public UnityEngine.GameObject newGameButton;
    /// <summary>
    /// Deactivated in Start and given no controllerPos index, so navigation never lands on it,
    /// though it is still greyed along with the others.
    /// </summary>
    public UnityEngine.GameObject multiplayerButton;
    public UnityEngine.GameObject optionsButton;
    public UnityEngine.GameObject quitButton;
    /// <summary>
    /// Receives fadeToLoad with the scene name; SendMessage is called here without
    /// DontRequireReceiver, so Unity reports an error if no component on it handles the message.
    /// </summary>
    public UnityEngine.GameObject fader;
    /// <summary>
    /// Its children receive turnOnOptions and backToMenu through BroadcastMessage.
    /// </summary>
    public UnityEngine.GameObject options;
    public UnityEngine.GUITexture title;
    /// <summary>
    /// Slot objects receive turnOnSlot and turnOffSlot messages and also have their GUITexture
    /// colour and texture set directly; slots 1, 2 and 3 match saveSlotPos.
    /// </summary>
    public UnityEngine.GameObject saveSlot1;
    public UnityEngine.GameObject saveSlot2;
    public UnityEngine.GameObject saveSlot3;
    /// <summary>
    /// updateSavePos gives every slot saveWhite and then the current one saveBlue, so the slot
    /// highlight is a texture swap rather than a tint.
    /// </summary>
    public UnityEngine.Texture saveWhite;
    public UnityEngine.Texture saveBlue;
    /// <summary>
    /// The difficulty buttons are GUITexture components themselves; choosePos 1 is normalButton,
    /// which stores gameMode 1, and choosePos 2 is hardButton, which stores gameMode 0.
    /// </summary>
    public UnityEngine.GUITexture normalButton;
    public UnityEngine.GUITexture hardButton;
    /// <summary>
    /// Shown whenever the main list is hidden, and hidden whenever it is shown.
    /// </summary>
    public UnityEngine.GUITexture backButton;
    /// <summary>
    /// loadLevelName is the scene loadGame fades to for an existing save; startLevelName is the
    /// scene newGame fades to after resetting a slot.
    /// </summary>
    public string loadLevelName = "mainLevel";
    public string startLevelName = "nightScene";
    private UnityEngine.Texture blankGfx;
    /// <summary>
    /// Main-list index, kept between posLimit and 3 by Update.
    /// </summary>
    private int controllerPos;
    private int playerBlock;
    /// <summary>
    /// Edge latches for the analog axes: a step is taken only when the axis leaves its rest side
    /// while the latch is set, and the latch stays cleared until the axis returns, so a held stick
    /// moves one step rather than one per frame.
    /// </summary>
    private bool canMoveUp = true;
    private bool canMoveDown = true;
    private bool canMoveLeft = true;
    private bool canMoveRight = true;
    private float startTimer;
    /// <summary>
    /// Lower bound for controllerPos; nothing in this class assigns it, so it stays 0.
    /// </summary>
    private int posLimit;
    /// <summary>
    /// Screen flags. Update tests each one on its own, so the methods below set and clear them
    /// together to keep only one screen active at a time.
    /// </summary>
    private bool usingMenu = true;
    private bool usingSaveSlots;
    /// <summary>
    /// Save slot index from 1 to 3; leaving the slot screen does not reset it, so reopening the
    /// screen starts on the last slot used.
    /// </summary>
    private int saveSlotPos = 1;
    private bool continueMode;
    private bool newGameMode;
    /// <summary>
    /// Set in choseSlot and appended to PlayerPrefs keys such as "gameMode" once a difficulty is
    /// picked.
    /// </summary>
    private int chosenSlot;
    private bool choosingMode;
    /// <summary>
    /// 1 for normal, 2 for hardcore; like saveSlotPos it keeps its last value between visits.
    /// </summary>
    private int choosePos = 1;
    /// <summary>
    /// Set only by usingOptions and cleared by quitOptions; pressedBackButton checks it.
    /// </summary>
    private bool inOptions;
    /// <summary>
    /// Written by CheckForControllers; when true, screen changes redraw the highlight of the active
    /// screen.
    /// </summary>
    private bool connected;
    
    /// <summary>
    /// Polls joysticks every two seconds for as long as the coroutine runs; connected is true
    /// whenever at least one name is reported, so a plug or unplug can take up to two seconds to
    /// show.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckForControllers()
    {
        for (; ; )
        {
            string[] controllers = UnityEngine.Input.GetJoystickNames();
            if ((((System.Array)controllers).Length) > 0)
            {
                connected = true;
            }
            else
            {
                connected = false;
            }
            yield return new UnityEngine.WaitForSeconds(2.0F);
        }
    }
    
    public virtual void Start()
    {
        float myTargetFPS = 60.0F;
        // The coroutine body runs up to its first yield inside this call, so connected is already
        // set when Start returns.
        StartCoroutine(CheckForControllers());
        UnityEngine.Application.targetFrameRate = ((int)(myTargetFPS));
        // timeScale is global and survives scene loads, so it is reset to normal speed here
        // whatever a previous scene left it at.
        UnityEngine.Time.timeScale = 1;
        // GUITexture positions are in viewport units; from top (y 0.4) to bottom (y 0.1) the order
        // continue, new game, options, quit matches controllerPos 0 to 3.
        newGameButton.transform.position = new UnityEngine.Vector3(0.5F, 0.3F, 0);
        continueButton.transform.position = new UnityEngine.Vector3(0.5F, 0.4F, 0);
        optionsButton.transform.position = new UnityEngine.Vector3(0.5F, 0.2F, 0);
        quitButton.transform.position = new UnityEngine.Vector3(0.5F, 0.1F, 0);
        this.multiplayerButton.SetActive(false);
        // Hides the difficulty buttons and clears choosingMode, so at start only the main list
        // reacts to input.
        turnOffChoose();
        ((UnityEngine.Behaviour)this.backButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
    }
    
    /// <summary>
    /// Each frame handles quit, confirm press, confirm release, up, down, back and left or right in
    /// that order; each group checks the screen flags afresh, so a flag changed by an earlier group
    /// is already seen by the later groups in the same frame.
    /// </summary>
    public virtual void Update()
    {
        // The Menu key quits at once, on any screen.
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Menu))
        {
            UnityEngine.Application.Quit();
        }
        // On press only the pressed look is drawn (tints at alpha 0.25); the action itself waits
        // for the release below.
        if (UnityEngine.Input.GetButtonDown("p1jump") || UnityEngine.Input.GetButtonDown("key1skill") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return))
        {
            if (choosingMode)
            {
                selectedChoose();
            }
            if (this.usingMenu)
            {
                selectedButton();
            }
            if (continueMode || newGameMode)
            {
                selectedSave();
            }
        }
        // Release order matters: the difficulty choice is checked first, then slot picking, then
        // the main list. A release that opens slot picking or the difficulty choice sets its flag
        // only after those earlier checks have run, so the same release does not also confirm the
        // next screen.
        if (UnityEngine.Input.GetButtonUp("p1jump") || UnityEngine.Input.GetButtonUp("key1skill") || UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Return))
        {
            if (choosingMode)
            {
                // Restores the alpha 0.5 tint over the pressed look before the scene change
                // starts.
                updateChoose();
                // Stored before newGame runs, and newGame does not reset the "gameMode" key, so
                // the choice survives. Example: slot 3 with choosePos 2 writes gameMode3 = 0.
                if (choosePos == 1)
                {
                    UnityEngine.PlayerPrefs.SetInt(("gameMode" + chosenSlot), 1);
                }
                if (choosePos == 2)
                {
                    UnityEngine.PlayerPrefs.SetInt(("gameMode" + chosenSlot), 0);
                }
                newGame(chosenSlot);
            }
            if (continueMode || newGameMode)
            {
                // saveSlotPos, 1 to 3, is the slot being confirmed.
                choseSlot(saveSlotPos);
            }
            if (this.usingMenu)
            {
                // Redraws with the normal tint before acting, replacing the pressed look drawn on
                // the press.
                updateSelected();
                if (controllerPos == 0)
                {
                    useContinueMode();
                }
                if (controllerPos == 1)
                {
                    useNewGameMode();
                }
                // Opening options from here hides the title too and does not set inOptions.
                if (controllerPos == 2)
                {
                    this.options.BroadcastMessage("turnOnOptions", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    turnOffMenu(false);
                }
                if (controllerPos == 3)
                {
                    UnityEngine.Application.Quit();
                }
            }
        }
        // Example: with the axis held at -0.8 for ten frames, controllerPos goes from 2 to 1 once,
        // and moves again only after the axis returns to 0 or above.
        if (UnityEngine.Input.GetAxis("p1vertical") >= 0)
        {
            canMoveUp = true;
        }
        if (UnityEngine.Input.GetAxis("p1vertical") < 0 && canMoveUp == true)
        {
            canMoveUp = false;
            if (choosingMode)
            {
                if (choosePos > 1)
                {
                    choosePos--;
                }
                updateChoose();
            }
            if (usingMenu)
            {
                // posLimit is 0, so controllerPos stops at 0 (continue).
                if (controllerPos > posLimit)
                {
                    controllerPos--;
                }
                updateSelected();
            }
        }
        // Keyboard step in the same direction as a negative vertical axis; GetButtonDown fires
        // once per press, so it needs no latch.
        if (UnityEngine.Input.GetButtonDown("key1jump"))
        {
            if (choosingMode)
            {
                if (choosePos > 1)
                {
                    choosePos--;
                }
                updateChoose();
            }
            if (usingMenu)
            {
                if (controllerPos > posLimit)
                {
                    controllerPos--;
                }
                updateSelected();
            }
        }
        if (UnityEngine.Input.GetAxis("p1vertical") <= 0)
        {
            canMoveDown = true;
        }
        if (UnityEngine.Input.GetAxis("p1vertical") > 0 && canMoveDown == true)
        {
            canMoveDown = false;
            if (choosingMode)
            {
                if (choosePos < 2)
                {
                    choosePos++;
                }
                updateChoose();
            }
            if (usingMenu)
            {
                // The upper bound 3 is quit; the multiplayer button has no index.
                if (controllerPos < 3)
                {
                    controllerPos++;
                }
                updateSelected();
            }
        }
        // Keyboard counterpart of a positive vertical axis.
        if (UnityEngine.Input.GetButtonDown("key1down"))
        {
            if (choosingMode)
            {
                if (choosePos < 2)
                {
                    choosePos++;
                }
                updateChoose();
            }
            if (usingMenu)
            {
                if (controllerPos < 3)
                {
                    controllerPos++;
                }
                updateSelected();
            }
        }
        // Escape leaves slot picking or the difficulty choice for the main list; on the main list
        // or in options it does nothing here.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            if (continueMode || newGameMode)
            {
                backToMenu();
            }
            // After choseSlot both continueMode and newGameMode are false, so only this branch
            // runs on the difficulty screen; it hides the difficulty buttons before restoring the
            // list.
            if (choosingMode)
            {
                turnOffChoose();
                backToMenu();
            }
        }
        // The same back handling on the controller button.
        if (UnityEngine.Input.GetButtonDown("p1power"))
        {
            if (continueMode || newGameMode)
            {
                backToMenu();
            }
            if (choosingMode)
            {
                turnOffChoose();
                backToMenu();
            }
        }
        // The horizontal axis moves between slots 1 and 3 with the same latch scheme, and acts
        // only while a slot screen is open.
        if (UnityEngine.Input.GetAxis("p1horizontal") >= 0)
        {
            canMoveLeft = true;
        }
        if (UnityEngine.Input.GetAxis("p1horizontal") < 0 && canMoveLeft == true)
        {
            canMoveLeft = false;
            if (continueMode || newGameMode)
            {
                if (saveSlotPos > 1)
                {
                    saveSlotPos--;
                }
                updateSavePos();
            }
        }
        // Keyboard step to the previous slot.
        if (UnityEngine.Input.GetButtonDown("key1left"))
        {
            if (continueMode || newGameMode)
            {
                if (saveSlotPos > 1)
                {
                    saveSlotPos--;
                }
                updateSavePos();
            }
        }
        if (UnityEngine.Input.GetAxis("p1horizontal") <= 0)
        {
            canMoveRight = true;
        }
        if (UnityEngine.Input.GetAxis("p1horizontal") > 0 && canMoveRight == true)
        {
            canMoveRight = false;
            if (continueMode || newGameMode)
            {
                if (saveSlotPos < 3)
                {
                    saveSlotPos++;
                }
                updateSavePos();
            }
        }
        // Keyboard step to the next slot.
        if (UnityEngine.Input.GetButtonDown("key1right"))
        {
            if (continueMode || newGameMode)
            {
                if (saveSlotPos < 3)
                {
                    saveSlotPos++;
                }
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// Back action for callers outside Update; unlike the Escape handling it can also leave
    /// options, but only when inOptions was set through usingOptions.
    /// </summary>
    public virtual void pressedBackButton()
    {
        if (continueMode || newGameMode)
        {
            backToMenu();
        }
        if (choosingMode)
        {
            turnOffChoose();
            backToMenu();
        }
        if (inOptions)
        {
            quitOptions();
        }
    }
    
    /// <summary>
    /// Hides the list and the title and marks options as open, so the back path can close it later.
    /// </summary>
    public virtual void usingOptions()
    {
        turnOffMenu(false);
        inOptions = true;
    }
    
    /// <summary>
    /// Only tells the options object and its children to go back and clears the flag; the main list
    /// is not turned back on here.
    /// </summary>
    public virtual void quitOptions()
    {
        options.BroadcastMessage("backToMenu", UnityEngine.SendMessageOptions.DontRequireReceiver);
        inOptions = false;
    }
    
    /// <summary>
    /// Pointer entry for the difficulty buttons: "normal" stores gameMode 1 and "hardcore" stores 0
    /// for chosenSlot, sets choosePos to match and starts the new game; any other string does
    /// nothing.
    /// </summary>
    public virtual void gameModeSelected(string name)
    {
        if (name == "normal")
        {
            choosePos = 1;
            updateChoose();
            UnityEngine.PlayerPrefs.SetInt(("gameMode" + chosenSlot), 1);
            newGame(chosenSlot);
        }
        if (name == "hardcore")
        {
            choosePos = 2;
            updateChoose();
            UnityEngine.PlayerPrefs.SetInt(("gameMode" + chosenSlot), 0);
            newGame(chosenSlot);
        }
    }
    
    /// <summary>
    /// Opens slot picking for loading: keeps the title, shows the back button and sends turnOnSlot
    /// with 0 where useNewGameMode sends 1. turnOffMenu runs before the flags are set, so its own
    /// redraw skips the slots and the redraw at the end draws them.
    /// </summary>
    public virtual void useContinueMode()
    {
        turnOffMenu(true);
        continueMode = true;
        newGameMode = false;
        saveSlot1.SendMessage("turnOnSlot", 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot2.SendMessage("turnOnSlot", 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot3.SendMessage("turnOnSlot", 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
        // With no joystick seen, no slot is given the blue texture here.
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// Same steps as useContinueMode but for a new game, so choseSlot skips the load check for
    /// every slot.
    /// </summary>
    public virtual void useNewGameMode()
    {
        turnOffMenu(true);
        continueMode = false;
        newGameMode = true;
        saveSlot1.SendMessage("turnOnSlot", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot2.SendMessage("turnOnSlot", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot3.SendMessage("turnOnSlot", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// Returns from slot picking or the difficulty choice to the main list. turnOnMenu already
    /// redraws the list when a joystick is connected; clearing continueMode and newGameMode
    /// afterwards stops Update from treating slot input as active. choosingMode is left to the
    /// caller, which calls turnOffChoose first.
    /// </summary>
    public virtual void backToMenu()
    {
        turnOnMenu();
        continueMode = false;
        newGameMode = false;
        saveSlot1.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot2.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
        saveSlot3.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    public virtual void turnOnMenu()
    {
        // Set before the buttons are enabled, so the redraw at the end highlights controllerPos.
        usingMenu = true;
        ((UnityEngine.Behaviour)continueButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)newGameButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)this.multiplayerButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)optionsButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)quitButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)title.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        ((UnityEngine.Behaviour)this.backButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        if (this.connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// keepTitle true leaves the title visible (slot screens); false hides it too (options).
    /// </summary>
    public virtual void turnOffMenu(bool keepTitle)
    {
        usingMenu = false;
        ((UnityEngine.Behaviour)continueButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        ((UnityEngine.Behaviour)newGameButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        ((UnityEngine.Behaviour)this.multiplayerButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        ((UnityEngine.Behaviour)optionsButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        ((UnityEngine.Behaviour)quitButton.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        if (keepTitle == false)
        {
            ((UnityEngine.Behaviour)title.GetComponent<UnityEngine.GUITexture>()).enabled = false;
        }
        ((UnityEngine.Behaviour)this.backButton.GetComponent<UnityEngine.GUITexture>()).enabled = true;
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// Greys both difficulty buttons, then tints the one at choosePos blue at alpha 0.5; a
    /// choosePos other than 1 or 2 leaves both grey.
    /// </summary>
    public virtual void updateChoose()
    {
        ((UnityEngine.GUITexture)normalButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        ((UnityEngine.GUITexture)hardButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        if (choosePos == 1)
        {
            ((UnityEngine.GUITexture)normalButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
        if (choosePos == 2)
        {
            ((UnityEngine.GUITexture)hardButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
    }
    
    /// <summary>
    /// Pressed look: alpha 0.25 on the selected button only, leaving the other button as it was.
    /// </summary>
    public virtual void selectedChoose()
    {
        if (choosePos == 1)
        {
            ((UnityEngine.GUITexture)normalButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
        if (choosePos == 2)
        {
            ((UnityEngine.GUITexture)hardButton.GetComponent<UnityEngine.GUITexture>()).color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
    }
    
    /// <summary>
    /// Enables both difficulty GUITextures and redraws them only when a joystick is connected.
    /// </summary>
    public virtual void turnOnChoose()
    {
        choosingMode = true;
        ((UnityEngine.Behaviour)normalButton).enabled = true;
        ((UnityEngine.Behaviour)hardButton).enabled = true;
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// No redraw here; the buttons are hidden, so their tint does not matter until turnOnChoose.
    /// </summary>
    public virtual void turnOffChoose()
    {
        choosingMode = false;
        ((UnityEngine.Behaviour)normalButton).enabled = false;
        ((UnityEngine.Behaviour)hardButton).enabled = false;
    }
    
    /// <summary>
    /// Greys all five list buttons, including the unindexed multiplayer one, then tints the one at
    /// controllerPos blue at alpha 0.5; an index outside 0 to 3 leaves all grey.
    /// </summary>
    public virtual void updateSelected()
    {
        continueButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        newGameButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        this.multiplayerButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        optionsButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        quitButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        if (controllerPos == 0)
        {
            continueButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
        if (controllerPos == 1)
        {
            newGameButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
        if (controllerPos == 2)
        {
            optionsButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
        if (controllerPos == 3)
        {
            quitButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.5F);
        }
    }
    
    /// <summary>
    /// Greys all five list buttons with none highlighted.
    /// </summary>
    public virtual void unSelectAll()
    {
        continueButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        newGameButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        this.multiplayerButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        optionsButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        quitButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
    }
    
    /// <summary>
    /// Pressed look for the list: the same reset as updateSelected, with the selected button at
    /// alpha 0.25 instead of 0.5.
    /// </summary>
    public virtual void selectedButton()
    {
        continueButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        newGameButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        this.multiplayerButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        optionsButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        quitButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        if (controllerPos == 0)
        {
            continueButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
        if (controllerPos == 1)
        {
            newGameButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
        if (controllerPos == 2)
        {
            optionsButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
        if (controllerPos == 3)
        {
            quitButton.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0, 0.25F, 1, 0.25F);
        }
    }
    
    /// <summary>
    /// Pressed look for slots: the slot at saveSlotPos gets a darker grey (0.25) and the others
    /// grey 0.5; textures are untouched, so the blue texture from updateSavePos stays.
    /// </summary>
    public virtual void selectedSave()
    {
        if (saveSlotPos == 1)
        {
            saveSlot1.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.25F, 0.25F, 0.25F, 0.5F);
            saveSlot2.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
            saveSlot3.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        }
        if (saveSlotPos == 2)
        {
            saveSlot1.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
            saveSlot2.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.25F, 0.25F, 0.25F, 0.5F);
            saveSlot3.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        }
        if (saveSlotPos == 3)
        {
            saveSlot1.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
            saveSlot2.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
            saveSlot3.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.25F, 0.25F, 0.25F, 0.5F);
        }
    }
    
    /// <summary>
    /// Resets all three slots to grey and the white texture, then gives the current slot the blue
    /// texture.
    /// </summary>
    public virtual void updateSavePos()
    {
        saveSlot1.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        saveSlot2.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        saveSlot3.GetComponent<UnityEngine.GUITexture>().color = new UnityEngine.Vector4(0.5F, 0.5F, 0.5F, 0.5F);
        saveSlot1.GetComponent<UnityEngine.GUITexture>().texture = saveWhite;
        saveSlot2.GetComponent<UnityEngine.GUITexture>().texture = saveWhite;
        saveSlot3.GetComponent<UnityEngine.GUITexture>().texture = saveWhite;
        if (saveSlotPos == 1)
        {
            saveSlot1.GetComponent<UnityEngine.GUITexture>().texture = saveBlue;
        }
        if (saveSlotPos == 2)
        {
            saveSlot2.GetComponent<UnityEngine.GUITexture>().texture = saveBlue;
        }
        if (saveSlotPos == 3)
        {
            saveSlot3.GetComponent<UnityEngine.GUITexture>().texture = saveBlue;
        }
    }
    
    /// <summary>
    /// Confirms slot num. In continue mode it loads only when the slot's playerBlock key is
    /// positive and choseHuman is 0; PlayerPrefs.GetInt returns 0 for missing keys, so an unused
    /// slot fails this check. Example: playerBlock2 = 4 and choseHuman2 = 0 loads slot 2, while
    /// playerBlock2 = -1, as newGame leaves it, opens the difficulty choice, which ends in newGame
    /// overwriting the slot.
    /// </summary>
    public virtual void choseSlot(int num)
    {
        if (continueMode)
        {
            int blockCheck = UnityEngine.PlayerPrefs.GetInt(("playerBlock" + num));
            int humanCheck = UnityEngine.PlayerPrefs.GetInt(("choseHuman" + num));
            if (blockCheck > 0 && humanCheck == 0)
            {
                loadGame(num);
            }
            else
            {
                // The same switch as the new-game branch below: remember the slot, leave slot
                // picking and show the difficulty buttons.
                chosenSlot = num;
                choosingMode = true;
                continueMode = false;
                newGameMode = false;
                saveSlot1.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
                saveSlot2.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
                saveSlot3.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
                turnOnChoose();
            }
        }
        // The continue branch above has already cleared newGameMode, so this runs only when the
        // call started in new-game mode.
        if (newGameMode)
        {
            chosenSlot = num;
            choosingMode = true;
            continueMode = false;
            newGameMode = false;
            saveSlot1.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
            saveSlot2.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
            saveSlot3.SendMessage("turnOffSlot", UnityEngine.SendMessageOptions.DontRequireReceiver);
            turnOnChoose();
        }
        if (connected)
        {
            if (choosingMode)
            {
                updateChoose();
            }
            if (this.usingMenu)
            {
                updateSelected();
            }
            if (continueMode || newGameMode)
            {
                updateSavePos();
            }
        }
    }
    
    /// <summary>
    /// Makes num the current slot for the next scene and fades to loadLevelName; the slot's own
    /// keys are left as they are.
    /// </summary>
    public virtual void loadGame(int num)
    {
        UnityEngine.PlayerPrefs.SetInt("saveNum", num);
        UnityEngine.PlayerPrefs.SetInt("firstTimeLoaded", 1);
        fader.SendMessage("fadeToLoad", loadLevelName);
    }
    
    /// <summary>
    /// Makes num the current slot, rewrites its save file with three starting entries, resets every
    /// per-slot PlayerPrefs key to a starting value and fades to startLevelName.
    /// </summary>
    public virtual void newGame(int num)
    {
        UnityEngine.PlayerPrefs.SetInt("saveNum", num);
        string dirData = UnityEngine.Application.persistentDataPath;
        string fileData = ("SaveData" + num) + ".xml";
        // Only the existence check looks at this path; the file is always rewritten below, so the
        // empty file written in the else branch is replaced straight away.
        if (System.IO.File.Exists((((dirData + "/SaveData") + num) + ".xml")))
        {
            UnityEngine.MonoBehaviour.print("file found");
        }
        else
        {
            UnityEngine.MonoBehaviour.print("file not found");
            // Create a file to write XML data to.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.IO.File.WriteAllText(((((UnityEngine.Application.persistentDataPath + "/SaveData") + num) + ".xml")), string.Empty);
        }

        // FileInfo.Delete does nothing when the file is missing and CreateText makes a fresh file,
        // so the file ends up holding only the three lines below.
        System.IO.StreamWriter writer = null;
        System.IO.FileInfo t = new System.IO.FileInfo(((dirData + "/") + fileData));
        t.Delete();
        writer = t.CreateText();

        // Each line is one entry with an object type and x, y, z; the three starting entries sit
        // at x 0, 37 and 74.
        writer.WriteLine("<0><type>orchard-save-large01(Clone)</type><x>0</x><y>0</y><z>0</z></0>");
        writer.WriteLine("<1><type>orchard-lesscommon-large01(Clone)</type><x>37</x><y>0</y><z>0</z></1>");
        writer.WriteLine("<2><type>orchard-common-large02(Clone)</type><x>74</x><y>0</y><z>0</z></2>");
        writer.Close();

        // These global settings are read before the per-slot resets and written back unchanged
        // after them; GetInt and GetFloat return 0 for missing keys, so a setting never stored
        // before ends up stored as 0.
        int savedShadow = UnityEngine.PlayerPrefs.GetInt("shadowSet");
        int savedDOF = UnityEngine.PlayerPrefs.GetInt("dofSet");
        int savedBloom = UnityEngine.PlayerPrefs.GetInt("bloomSet");
        int savedSunShaft = UnityEngine.PlayerPrefs.GetInt("sunshaftSet");
        int savedContrast = UnityEngine.PlayerPrefs.GetInt("contrastSet");
        int savedVignette = UnityEngine.PlayerPrefs.GetInt("vignetteSet");
        int savedGrain = UnityEngine.PlayerPrefs.GetInt("grainSet");
        int savedTutorial = UnityEngine.PlayerPrefs.GetInt("tutorialSet");
        float savedVolume = UnityEngine.PlayerPrefs.GetFloat("volumeSet");

        // Every reset key ends in the slot number, for example "health2" for slot 2, so other
        // slots keep their data. While playerBlock stays -1, choseSlot will not load this slot
        // from the continue screen.
        UnityEngine.PlayerPrefs.SetInt("playerBlock" + num, -1);
        UnityEngine.PlayerPrefs.SetInt("health" + num, 10);
        UnityEngine.PlayerPrefs.SetFloat("hunger" + num, 10);
        UnityEngine.PlayerPrefs.SetFloat("energy" + num, 10);
        UnityEngine.PlayerPrefs.SetInt("experience" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("currentBlock" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("deerType" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("questNum" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("questStage" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("lastKill" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("altarStage" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("relicStage" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("reincarnationType" + num, 0);
        UnityEngine.PlayerPrefs.SetString("lastWeatherUsed" + num, string.Empty);
        UnityEngine.PlayerPrefs.SetString("currentBiome" + num, string.Empty);
        UnityEngine.PlayerPrefs.SetInt("biomeCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("saveCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("elderCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("uncommonCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("questCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("altarCount" + num, 0);

        UnityEngine.PlayerPrefs.SetFloat("lastPosX" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("lastPosY" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("darkKarma" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("lightKarma" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("darkPowerRank" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("lightPowerRank" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("powerLimit" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("dashPower" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("jumpPower" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("razorPower" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("antlerPower" + num, 0);

        UnityEngine.PlayerPrefs.SetFloat("playerX" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("playerY" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("days" + num, 0);

        UnityEngine.PlayerPrefs.SetFloat("saveX" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("saveY" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("saveBlock" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("matchesPickup" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("choseHuman" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("babyDeerCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("falconNumber" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("foodAchieve" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("cowsKilled" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("friendlyDeerKilled" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("hunterFreezeCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("turnipCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("eggCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("cabbageCount" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("mushroomCount" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("daysWithoutKilling" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("foxFireKilled" + num, 0);

        UnityEngine.PlayerPrefs.SetFloat("sunPos" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("sunGoTime" + num, 0);
        UnityEngine.PlayerPrefs.SetString("sunDay" + num, string.Empty);
        UnityEngine.PlayerPrefs.SetString("sunNight" + num, string.Empty);

        UnityEngine.PlayerPrefs.SetFloat("moonPos" + num, 0);
        UnityEngine.PlayerPrefs.SetFloat("moonGoTime" + num, 0);
        UnityEngine.PlayerPrefs.SetString("moonDay" + num, string.Empty);
        UnityEngine.PlayerPrefs.SetString("moonNight" + num, string.Empty);

        UnityEngine.PlayerPrefs.SetInt("firstBaby" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("firstPower" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("gameFinished" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("deerSaved" + num, 0);

        // Resets 15 item pairs; for i = 0 and num 2 the keys are "slot1Id2" and "slot1Amount2".
        for (int i = 0; i < 15; i++)
        {
            UnityEngine.PlayerPrefs.SetInt(("slot" + ((i + 1)).ToString() + "Id" + num), 0);
            UnityEngine.PlayerPrefs.SetInt(("slot" + ((i + 1)).ToString() + "Amount" + num), 0);
        }
        // Resets 6 assignment pairs in the same way, from "assign1Id" plus num up to
        // "assign6Amount" plus num.
        for (int i = 0; i < 6; i++)
        {
            UnityEngine.PlayerPrefs.SetInt(("assign" + ((i + 1)).ToString() + "Id" + num), 0);
            UnityEngine.PlayerPrefs.SetInt(("assign" + ((i + 1)).ToString() + "Amount" + num), 0);
        }

        UnityEngine.PlayerPrefs.SetFloat("startTime" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("rescueDeer" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("isCarnivore" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("luck" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("killedInSpikes" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("lifeEssence" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("lastKill" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("isBeginning" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("witchHazel" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("congregation" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("leapoffaith" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("monocle" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("risenSub" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("skunksGone" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("familyPicture" + num, 0);
        UnityEngine.PlayerPrefs.SetInt("rescueDeer" + num, 0);

        UnityEngine.PlayerPrefs.SetInt("shadowSet", savedShadow);
        UnityEngine.PlayerPrefs.SetInt("dofSet", savedDOF);
        UnityEngine.PlayerPrefs.SetInt("bloomSet", savedBloom);
        UnityEngine.PlayerPrefs.SetInt("sunshaftSet", savedSunShaft);
        UnityEngine.PlayerPrefs.SetInt("contrastSet", savedContrast);
        UnityEngine.PlayerPrefs.SetInt("vignetteSet", savedVignette);
        UnityEngine.PlayerPrefs.SetInt("grainSet", savedGrain);
        UnityEngine.PlayerPrefs.SetInt("tutorialSet", savedTutorial);
        UnityEngine.PlayerPrefs.SetFloat("volumeSet", savedVolume);

        // Both loadGame and newGame set firstTimeLoaded to 1 before the scene change.
        UnityEngine.PlayerPrefs.SetInt("firstTimeLoaded", 1);
        fader.SendMessage("fadeToLoad", startLevelName);
    }
    
    /// <summary>
    /// Entry point for other components, doing the same as picking new game from the list.
    /// </summary>
    public virtual void gotNewGameButton()
    {
        useNewGameMode();
    }
    
    /// <summary>
    /// Entry point for other components, doing the same as picking continue from the list.
    /// </summary>
    public virtual void gotLoadGameButton()
    {
        useContinueMode();
    }
    public virtual void Main()
    {
    }
}
