/*
 * Shows one of three character objects at a time and lets UI buttons step through them and confirm
 * a choice. The index i is static, so the shown character carries over between scene loads and
 * instances. A caller sets myselection and then calls Select. Each step hides every object in
 * characters and then enables the one at Mathf.Abs(i). Confirm saves the choice to PlayerPrefs
 * under "Character" and asks the LevelSelector on the Canvas_UI object to go to the main menu.
 */
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    /// <summary>
    /// SelectCharacterScene
    /// </summary>
    public class SelectCharacter : MonoBehaviour
    {
        [HideInInspector] public enum select { Next, Previous, Confirm, None };
        public select selected = new select();

        [HideInInspector] public enum CharacterSelected { Orange, Green, Red };
        public CharacterSelected characterselected = new CharacterSelected();
        /// <summary>
        /// The action that Select carries out. Set this before calling Select, because Select reads
        /// it and not selected.
        /// </summary>
        [HideInInspector] public select myselection;

        public GameObject[] characters;
        /// <summary>
        /// Index into characters of the shown character; Next and Previous wrap it modulo 3.
        /// </summary>
        public static int i = 0;
        public static SelectCharacter instance = null;

        void Start()
        {
            selected = select.None;
            foreach (GameObject gameobject in characters)
            {
                gameobject.SetActive(false);
            }
            // Start needs characters to hold at least Abs(i)+1 entries, or this indexing throws.
            characters[Mathf.Abs(i)].SetActive(true);
        }
        public void Select()
        {
            switch (myselection)
            {
                case select.None:
                    foreach (GameObject gameobject in characters)
                    {
                        gameobject.SetActive(false);

                    }
                    characters[Mathf.Abs(i)].SetActive(true);
                    break;

                case select.Next:
                    i = i + 1;
                    // Wraps after the third character: from 2, adding 1 gives 3, and this gives 0.
                    i %= 3;
                    foreach (GameObject gameobject in characters)
                    {
                        gameobject.SetActive(false);
                    }
                    characters[Mathf.Abs(i)].SetActive(true);
                    break;

                case select.Previous:
                    // Adding 2 steps back by one in the cycle of three: from 0 this gives 2, the
                    // last character.
                    i += 2;
                    i %= 3;
                    foreach (GameObject gameobject in characters)
                    {
                        gameobject.SetActive(false);
                    }
                    characters[Mathf.Abs(i)].SetActive(true);
                    break;

                case select.Confirm:
                    // Covers every value from -2 to 2. Each negative value saves the character
                    // whose Abs index is on screen.
                    switch (i)
                    {
                        case 0:
                            characterselected = CharacterSelected.Orange;
                            PlayerPrefs.SetInt("Character", 0);
                            break;
                        case 1:
                            characterselected = CharacterSelected.Green;
                            PlayerPrefs.SetInt("Character", 1);
                            break;

                        case 2:
                            characterselected = CharacterSelected.Red;
                            PlayerPrefs.SetInt("Character", 2);
                            break;

                        case -1:
                            characterselected = CharacterSelected.Green;
                            PlayerPrefs.SetInt("Character", 1);
                            break;

                        case -2:
                            characterselected = CharacterSelected.Red;
                            PlayerPrefs.SetInt("Character", 2);
                            break;
                    }
                    // Looks the canvas up by name on each confirm; the object named Canvas_UI must
                    // carry a LevelSelector, or the next call throws.
                    GameObject UI = GameObject.Find("Canvas_UI");
                    UI.GetComponent<LevelSelector>().GoToMainMenu();
                    break;
            }
        }
    }
}
