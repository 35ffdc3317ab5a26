/*
 * A lifetime scope for the main menu that registers nothing of its own.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class MainMenuScope : LifetimeScope
{

    protected override void Configure(IContainerBuilder builder)
    {

    }
}
