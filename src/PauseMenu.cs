/*
 * A pause panel whose visibility drives the game pause. Enabling it requests a pause under
 * GameMenuPause and disabling it releases that pause, so showing or hiding the panel pauses or
 * resumes the game. Its creator supplies the toggle callback through Init, which ClosePauseMenu
 * invokes, and the settings buttons swap between the default and settings groups.
 */
using System;
using UnityEngine;
using VContainer;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject DefualtObjects;
    [SerializeField] private GameObject Settins;
    [Inject] private Pause pause;
    [Inject] private SceneService sceneService;
    private Action _switchPauseMenuAction;

    private void OnEnable()
    {
        pause.RequestPause(PauseId.GameMenuPause);
    }

    public void Init(Action switchPauseMenuAction)
    {
        _switchPauseMenuAction = switchPauseMenuAction;
    }

    public void ClosePauseMenu()
    {
        // Throws NullReferenceException if Init has not been called first.
        _switchPauseMenuAction();
    }

    public void LoadMainMenu()
    {
        sceneService.LoadMainMenu();
        Destroy(gameObject);
    }

    private void OnDisable()
    {
        pause.Unpause(PauseId.GameMenuPause);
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
