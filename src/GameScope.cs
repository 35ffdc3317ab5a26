/*
 * Registers the scene's follow camera in the game container, so that Player can have it injected.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class GameScope : LifetimeScope
{
	public FollowCamera Camera;

	protected override void Configure(IContainerBuilder builder)
	{
		builder.RegisterInstance(Camera);
	}

}
