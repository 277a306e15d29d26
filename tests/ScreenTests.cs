/*
 * Checks screen changes outside the city: the pause menu's back button leading through Loading to
 * StartSurface, and the ChooseLevel page list following a mouse drag, its slider, the back button
 * and Escape.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
	[Fact]
	public void BackInThePauseMenuEndsAtTheTitleThroughLoading()
	{
		City();
		Find<StopMenu>("StopMenu").backButton.Press();
		Host.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		// On its first frame Loading shows progress "0", and 0.04 s later the title scene is up.
		Host.Step();
		Assert.Equal("0", Find<tk2dTextMesh>("ProgressText").text);
		Host.Run(0.04f);
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("MenuTitle"));
	}

	[Fact]
	public void ChooseLevelPagesFollowDragAndSlider()
	{
		Load("ChooseLevel");
		var choose = Find<ChooseLevelControl>("ChooseLevelCamera");
		var pages = choose.pagesParent.transform;
		Host.mousePosition = new Vector3(600, 240, 0);
		Host.Hold("Mouse0", true);
		Host.Step();
		Host.mousePosition = new Vector3(600, 336, 0);
		Host.Step();
		// Dragging up 96 pixels moves the pages 2 units and the slider to 0.1; the far drag clamps
		// at 20 and 1, and slider 0.5 gives 10, so y is 20 times the slider value.
		Assert.Equal(2f, pages.localPosition.y, 3);
		Assert.Equal(0.1f, choose.silder.Value, 3);
		Host.mousePosition = new Vector3(600, 4800, 0);
		Host.Step();
		Assert.Equal(20f, pages.localPosition.y);
		Assert.Equal(1f, choose.silder.Value);
		Host.Hold("Mouse0", false);
		Host.Step();
		choose.silder.Value = 0.5f;
		Host.Step();
		Assert.Equal(10f, pages.localPosition.y);

		choose.b_Goback.Press();
		Host.Run(0.1f);
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Load("ChooseLevel");
		// Escape is pressed and released before any frame runs, and two steps pass before the
		// scene change shows.
		Host.Hold("Escape", true);
		Host.Hold("Escape", false);
		Host.Step();
		Host.Step();
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}
}
