/*
 * Builds the app-wide container. Three objects assigned in the scene are registered as given
 * instances, four service types as singletons that the container creates, and one Settings object
 * is made here.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class AppScope : LifetimeScope
{
    public RootUI rootCanvas;
    public LevelStateProvider levelStateProvider;
    public AudioSettingsSetuper audioSettingsSetuper;
    protected override void Configure(IContainerBuilder builder)
    {
        Debug.Log("Start configure AppScope");
        builder.RegisterInstance(audioSettingsSetuper);
        builder.RegisterInstance(rootCanvas);
        builder.RegisterInstance(levelStateProvider);
        builder.Register<SceneService>(Lifetime.Singleton);
        builder.Register<LevelManager>(Lifetime.Singleton);
        builder.Register<Pause>(Lifetime.Singleton);
        builder.Register<InputSystem_Actions>(Lifetime.Singleton);
        
        // This one object is shared by every consumer, and AppEntryPoint fills it from the saved
        // preferences.
        var settings = new Settings();
        builder.RegisterInstance(settings);
    }
}
