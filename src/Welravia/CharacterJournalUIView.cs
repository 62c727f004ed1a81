/*
 * Runs the character journal screen, which has four character toggles, a portrait, a full-name
 * label and a description panel built from Dialogue System actor fields. Awake caches the UI parts
 * by hierarchy path, Bind wires each toggle to its handler, and OnLoadGameDataCompleted and the
 * unlock command reveal the toggles of unlocked characters. A character counts as unlocked when
 * its "CharInfoID" actor field splits on commas into more than one entry. OnActive raises a notice
 * badge for each unlocked character whose "IsVerified" field is false, then selects Utterson.
 * Selecting a toggle clears its badge, sets "IsVerified" to true and rebuilds the panel in
 * ChangeCharacterInfo.
 */
namespace Welravia
{
    using PixelCrushers.DialogueSystem;
    using System.Linq;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using System.Text;
    using System;

    public class CharacterJournalUIView : CharacterJournalUIViewBase
    {
        /// <summary>
        /// Sizes _characterToggleNames, whose four slots are filled in Awake and read in Localize
        /// by index 0 to 3.
        /// </summary>
        const int MAX_CHARACTER_COUNT = 4;

        /// <summary>
        /// Reused by every ChangeCharacterInfo call and cleared at its start, so descriptions never
        /// pile up across selections.
        /// </summary>
        StringBuilder _sb;

        Image _currentCharacterPortrait;
        TextMeshProUGUI _currentCharacterName;
        GameObject _descriptionContainer;

        ToggleGroup _characterToggleGroup;
        Toggle _toggleUtterson;
        Toggle _toggleHyde;
        Toggle _toggleJekyll;
        Toggle _toggleLanyon;

        /// <summary>
        /// Label order is Utterson, Hyde, Jekyll, Lanyon, and each handler and Localize pairs slot
        /// i with CharacterJournal.CharacterNames[i].
        /// </summary>
        TextMeshProUGUI[] _characterToggleNames;
        
        GameObject _uttersonNotice;
        GameObject _hydeNotice;
        GameObject _jekyllNotice;
        GameObject _lanyonNotice;

        /// <summary>
        /// These flags persist across activations: CheckAndShowNotice only sets them to true, and
        /// only the matching toggle handler sets them back to false.
        /// </summary>
        bool _shouldShowUttersonNotice;
        bool _shouldShowHydeNotice;
        bool _shouldShowJekyllNotice;
        bool _shouldShowLanyonNotice;

        /// <summary>
        /// Set to true by CheckAndShowNotice whenever any badge is raised; nothing in this class
        /// sets it back to false after Awake.
        /// </summary>
        public bool _shouldSaveVerified;

        TextMeshProUGUI _textDescription;

        protected override void Awake()
        {
            base.Awake();

            _sb = new StringBuilder ();

            // Every lookup below depends on these exact child paths under uiContainer, so renaming
            // a child in the prefab breaks Awake.
            _currentCharacterPortrait = uiContainer.transform.Find ("PnlPortrait/MaskPortrait/ImagePortrait").GetComponent<Image> ();
            _currentCharacterName = uiContainer.transform.Find ("PnlPortrait/TextCharacterName").GetComponent<TextMeshProUGUI> ();
            _descriptionContainer = uiContainer.transform.Find ("Description").gameObject;

            _characterToggleGroup = _descriptionContainer.transform.Find ("CharacterToggle").GetComponent<ToggleGroup> ();
            _toggleUtterson = _characterToggleGroup.transform.Find ("ToggleUtterson").GetComponent<Toggle> ();
            _toggleHyde = _characterToggleGroup.transform.Find ("ToggleHyde").GetComponent<Toggle> ();
            _toggleJekyll = _characterToggleGroup.transform.Find ("ToggleJekyll").GetComponent<Toggle> ();
            _toggleLanyon = _characterToggleGroup.transform.Find ("ToggleLanyon").GetComponent<Toggle> ();

            // Each badge is a child of its own toggle, so a hidden toggle also hides its badge in
            // the hierarchy.
            _uttersonNotice = _toggleUtterson.transform.Find ("ImageNotice").gameObject;
            _hydeNotice = _toggleHyde.transform.Find ("ImageNotice").gameObject;
            _jekyllNotice = _toggleJekyll.transform.Find ("ImageNotice").gameObject;
            _lanyonNotice = _toggleLanyon.transform.Find ("ImageNotice").gameObject;

            _characterToggleNames = new TextMeshProUGUI[MAX_CHARACTER_COUNT]; 
            _characterToggleNames[0] = _toggleUtterson.transform.Find ("TextName").GetComponent<TextMeshProUGUI>();
            _characterToggleNames[1] = _toggleHyde.transform.Find ("TextName").GetComponent<TextMeshProUGUI>();
            _characterToggleNames[2] = _toggleJekyll.transform.Find ("TextName").GetComponent<TextMeshProUGUI>();
            _characterToggleNames[3] = _toggleLanyon.transform.Find ("TextName").GetComponent<TextMeshProUGUI>();

            _textDescription = _descriptionContainer.transform.Find ("PnlDescription/RectMask/TextDescription").GetComponent<TextMeshProUGUI> ();

            _shouldShowUttersonNotice = false;
            _shouldShowHydeNotice = false;
            _shouldShowJekyllNotice = false;
            _shouldShowLanyonNotice = false;

            _shouldSaveVerified = false;
        }

        public override void Bind()
        {
            base.Bind ();
            _toggleUtterson.BindToggleToHandler(OnToggleUttersonSelected);
            _toggleHyde.BindToggleToHandler (OnToggleHydeSelected);
            _toggleJekyll.BindToggleToHandler (OnToggleJekyllSelected);
            _toggleLanyon.BindToggleToHandler (OnToggleLanyonSelected);
        }

        protected override void SubscribeEvent ()
        {
            base.SubscribeEvent ();

            // On a language change only the four toggle labels are refreshed; the description and
            // full name keep their text until the next selection.
            this.OnEvent<LanguageChangedEvent>().Subscribe((_) => {
                Localize();
            }).DisposeWith(this); 

            this.OnEvent<UnlockCharacterJournalItemInfoCommand>().Subscribe((cmd) =>{
                // The view model runs the command first, and then the matching toggle is revealed
                // from the command's item key.
                CharacterJournal.Execute(cmd);
                SetToggleUnlock(cmd.ItemGDEKey);
            }).DisposeWith(this);
        }

        public override void OnActive()
        {
            base.OnActive ();
            // Badge flags are worked out before Utterson is switched on, so Utterson's handler can
            // then clear his badge and mark him verified in the same activation.
            CheckAndShowNotice ();

            _toggleUtterson.isOn = true;
        }
        
        public override void OnInactive ()
        {
            base.OnInactive ();

            // A Unity Toggle only raises its change event when isOn actually changes, so turning
            // every toggle off here lets the next OnActive fire Utterson's handler again.
            _toggleUtterson.isOn = false;
            _toggleHyde.isOn = false;
            _toggleJekyll.isOn = false;
            _toggleLanyon.isOn = false;
        }

        protected override void Initialize()
        {
            base.Initialize ();
            // Shows Utterson's default portrait and text before any toggle has been selected.
            _currentCharacterPortrait.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey (GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_DI_Utterson_Normal);
            _textDescription.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_CharacterJournalItem_Utterson_Default);
            Localize ();
        }

        /// <summary>
        /// Matches by substring and checks Hyde, then Jekyll, then Lanyon, so the first match wins;
        /// a key naming none of them, Utterson's included, changes nothing.
        /// </summary>
        void SetToggleUnlock(string charName)
        {
            if (charName.Contains ("Hyde")) {
                _toggleHyde.interactable = true;
                _toggleHyde.gameObject.SetActive (true);
            } else if (charName.Contains ("Jekyll")) {
                _toggleJekyll.interactable = true;
                _toggleJekyll.gameObject.SetActive (true);
            } else if (charName.Contains ("Lanyon")) {
                _toggleLanyon.interactable = true;
                _toggleLanyon.gameObject.SetActive (true);
            }
        }

        void OnToggleUttersonSelected(bool active)
        {
            Debug.LogFormat ("Utterson Toggle isOn : {0}", active);
            // Picks the label colour from the new state, with one colour for off and another for
            // on.
            _characterToggleNames [0].color = !active? MMTools.HexToColorRGBA("8E7E6CFF") : MMTools.HexToColorRGBA("E1C9AFFF");

            if (active) {
                _uttersonNotice.SetActive (false);
                _shouldShowUttersonNotice = false;
                // Sets the flag that CheckAndShowNotice reads, so this badge stays hidden on later
                // activations.
                DialogueLua.SetActorField (CharacterJournal.CharacterNames [0], "IsVerified", true);
                // Moves the description text back to the origin inside its mask, so the new text
                // does not open wherever the previous one was left.
                _textDescription.rectTransform.anchoredPosition = new Vector2 (0f, 0f);
                ChangeCharacterInfo ("Utterson");
            }
        }

        void OnToggleHydeSelected(bool active)
        {
            Debug.LogFormat ("Hyde Toggle isOn : {0}", active);
            _characterToggleNames [1].color = !active? MMTools.HexToColorRGBA("8E7E6CFF") : MMTools.HexToColorRGBA("E1C9AFFF");

            if (active) {
                _hydeNotice.SetActive (false);
                _shouldShowHydeNotice = false;
                DialogueLua.SetActorField (CharacterJournal.CharacterNames [1], "IsVerified", true);
                _textDescription.rectTransform.anchoredPosition = new Vector2 (0f, 0f);
                ChangeCharacterInfo ("Hyde");
            }
        }

        void OnToggleJekyllSelected(bool active)
        {
            Debug.LogFormat ("Jekyll Toggle isOn : {0}", active);
            _characterToggleNames [2].color = !active? MMTools.HexToColorRGBA("8E7E6CFF") : MMTools.HexToColorRGBA("E1C9AFFF");

            if (active) {
                _jekyllNotice.SetActive (false);
                _shouldShowJekyllNotice = false;
                DialogueLua.SetActorField (CharacterJournal.CharacterNames [2], "IsVerified", true);
                _textDescription.rectTransform.anchoredPosition = new Vector2 (0f, 0f);
                ChangeCharacterInfo ("Jekyll");
            }
        }
        
        void OnToggleLanyonSelected(bool active)
        {
            Debug.LogFormat ("Lanyon Toggle isOn : {0}", active);
            _characterToggleNames [3].color = !active? MMTools.HexToColorRGBA("8E7E6CFF") : MMTools.HexToColorRGBA("E1C9AFFF");

            if (active) {
                _lanyonNotice.SetActive (false);
                _shouldShowLanyonNotice = false;
                DialogueLua.SetActorField (CharacterJournal.CharacterNames [3], "IsVerified", true);
                _textDescription.rectTransform.anchoredPosition = new Vector2 (0f, 0f);
                ChangeCharacterInfo("Lanyon");
            }
        }
        
        void Localize()
        {
            // Reads the localized "Name" actor field for each entry of
            // CharacterJournal.CharacterNames, in label-slot order.
            _characterToggleNames [0].text = DialogueLua.GetLocalizedActorField (CharacterJournal.CharacterNames [0], "Name").AsString;
            _characterToggleNames [1].text = DialogueLua.GetLocalizedActorField (CharacterJournal.CharacterNames [1], "Name").AsString;
            _characterToggleNames [2].text = DialogueLua.GetLocalizedActorField (CharacterJournal.CharacterNames [2], "Name").AsString;
            _characterToggleNames [3].text = DialogueLua.GetLocalizedActorField (CharacterJournal.CharacterNames [3], "Name").AsString;
        }

        void CheckAndShowNotice()
        {
            Debug.Log ("CheckAndShowNotice");

            // A badge needs two things: "IsVerified" must be false and "CharInfoID" must split
            // into more than one entry. For example, "a,b" gives 2 entries and raises a badge,
            // while "a" or an empty string gives 1 and does not.
            for(int i = 0; i < CharacterJournal.CharacterNames.Count; i++){
                var rst = DialogueLua.GetActorField (CharacterJournal.CharacterNames [i], "IsVerified");

                if (rst.AsBool == false) {
                    if (DialogueLua.GetActorField (CharacterJournal.CharacterNames [i], "CharInfoID").AsString.Split (',').Length > 1) { // Unlocked
                        // Only these four exact names set a flag; any other name in CharacterNames
                        // is skipped.
                        switch (CharacterJournal.CharacterNames [i]) {
                            case "Utterson":
                                _shouldShowUttersonNotice = true;
                                _shouldSaveVerified = true;
                                break;
                            case "Hyde":
                                _shouldShowHydeNotice = true;
                                _shouldSaveVerified = true;
                                break;
                            case "Jekyll":
                                _shouldShowJekyllNotice = true;
                                _shouldSaveVerified = true;
                                break;
                            case "Lanyon":
                                _shouldShowLanyonNotice = true;
                                _shouldSaveVerified = true;
                                break;
                        }
                    }
                }
            }

            _uttersonNotice.SetActive (_shouldShowUttersonNotice);
            // activeInHierarchy is also false when the parent toggle is hidden, so only badges the
            // player can see are animated. Each punch scales the badge by 0.6 on x and y for 0.5
            // seconds with vibrato 6.
            if (_uttersonNotice.activeInHierarchy) {
                _uttersonNotice.transform.DOPunchScale (new Vector3 (0.6f, 0.6f, 0f), 0.5f, 6);
            }
            _hydeNotice.SetActive (_shouldShowHydeNotice);
            if (_hydeNotice.activeInHierarchy) {
                _hydeNotice.transform.DOPunchScale (new Vector3 (0.6f, 0.6f, 0f), 0.5f, 6);
            }
            _jekyllNotice.SetActive (_shouldShowJekyllNotice);
            if (_jekyllNotice.activeInHierarchy) {
                _jekyllNotice.transform.DOPunchScale (new Vector3 (0.6f, 0.6f, 0f), 0.5f, 6);
            }
            _lanyonNotice.SetActive (_shouldShowLanyonNotice);
            if (_lanyonNotice.activeInHierarchy) {
                _lanyonNotice.transform.DOPunchScale (new Vector3 (0.6f, 0.6f, 0f), 0.5f, 6);
            }
        }

        /// <summary>
        /// Builds the description from every unlocked info entry of the actor named charName and
        /// sets the portrait, description and full name from the result.
        /// </summary>
        void ChangeCharacterInfo(string charName)
        {
            var portraitKey = string.Empty;
            _sb.Clear ();

            string[] unlockedCharInfoId = DialogueLua.GetActorField (charName, "CharInfoID").AsString.Split (',');

            for (int i = 0; i < unlockedCharInfoId.Length; i++) {
                // Empty entries are skipped, so a value such as "3,7," gives two descriptions
                // rather than three.
                if (string.IsNullOrEmpty (unlockedCharInfoId [i]))
                    continue;

                // Finds the journal item whose CharInfoID equals this entry; entries with no match
                // are logged and skipped.
                var itemVM = CharacterJournal.ItemCollection.FirstOrDefault (a => string.Equals (unlockedCharInfoId [i], a.CharInfoID));

                if (itemVM == null) {
                    Debug.LogWarning("Wrong with game data. Plz check Actor database.(Journal_charName field)");
                    continue;
                }

                // Each description is wrapped in newlines, so consecutive entries end up separated
                // by a blank line.
                _sb.Append ("\n").Append(AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(itemVM.DescriptionKey)).Append ("\n");
                // The last matched entry wins, so with "3,7" the portrait comes from item 7.
                portraitKey = itemVM.PortraitKey;
            }

            _textDescription.text = _sb.ToString ();
            _currentCharacterPortrait.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey (portraitKey);
            // The full-name key is built from charName, so "Hyde" reads
            // "Local_CharacterJournal_Hyde_FullName".
            _currentCharacterName.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(string.Format("Local_CharacterJournal_{0}_FullName", charName));
        }

        public override void CurrentCharacterChanged(FellowName currnetChar)
        {
            if (!CharacterJournal.IsUFrameBindingFinished)
                return;
        }

        void InitCharacterJournalUI()
        {
            _currentCharacterPortrait.sprite = AutoSingletonManager<ResourceManager>.Instance.GetSpriteByGDEKey (GameDataEditor.GDEItemKeys.Game_Sprite_Sprite_UI_DI_Utterson_Normal);
            _textDescription.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_CharacterJournalItem_Utterson_Default);
            _currentCharacterName.text = AutoSingletonManager<ResourceManager>.Instance.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_CharacterJournal_Utterson_FullName);

            // Hides every character's toggle except Utterson's, whose toggle is never hidden in
            // this class.
            _toggleHyde.gameObject.SetActive (false);
            _toggleJekyll.gameObject.SetActive (false);
            _toggleLanyon.gameObject.SetActive (false);
        }

        protected override void OnLoadGameDataCompleted()
        {
            base.OnLoadGameDataCompleted ();
            // Resets the journal to Utterson, and then rebuilds toggle visibility from the loaded
            // data by hiding the three optional toggles and showing only the unlocked ones.
            CharacterJournal.CurrentCharacter = FellowName.Utterson;

            _toggleHyde.gameObject.SetActive (false);
            _toggleJekyll.gameObject.SetActive (false);
            _toggleLanyon.gameObject.SetActive (false);

            for (int i = 0; i < CharacterJournal.CharacterNames.Count; i++) {
                // Uses the same more-than-one-entry test as CheckAndShowNotice, so a revealed
                // toggle and a possible badge follow the same rule.
                if (DialogueLua.GetActorField (CharacterJournal.CharacterNames [i], "CharInfoID").AsString.Split (',').Length > 1) {
                    SetToggleUnlock(CharacterJournal.CharacterNames[i]);
                }
            }
        }
    }
}
