/*
 * Main menu panel logic. Awake hides both the default and the settings groups and Start shows the
 * defaults, the settings buttons swap which group is visible, and LoadGame loads the configured
 * level through LevelManager and then destroys this menu object.
 */
using System.Xml.Serialization;
using UnityEngine;
using VContainer;
public class MainMenu : MonoBehaviour
{
    [SerializeField] private GameObject DefualtObjects;
    [SerializeField] private GameObject Settins;
    [SerializeField] private string levelName = "level1_1";
    [Inject] private SceneService sceneService;
    [Inject] private LevelManager levelManager;

    public void LoadGame()
    {
        levelManager.LoadLevel(levelName);
        Destroy(gameObject);
    }

    private void Awake()
    {
        DefualtObjects.SetActive(false);
        Settins.SetActive(false);
    }

    private void Start()
    {
        DefualtObjects.SetActive(true);
    }

    public void OpenSettins()
    {
        DefualtObjects.SetActive(false);
        Settins.SetActive(true);
    }

    public void CloseSettins()
    {
        DefualtObjects.SetActive(true);
        Settins.SetActive(false);
    }
}
