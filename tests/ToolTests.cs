/*
 * Drives each drag tool as a player would: press on the tool, drag it over its target or
 * elsewhere, release, then step frames until its timed steps end. A drop away from the target
 * sends the tool back to its resting place. A drop on the target runs the tool's sequence, brings
 * in the next pieces and finally removes the tool's drag script. Each test builds the objects its
 * tool is wired to, with positions chosen so that drops land on or miss their targets.
 */
using UnityEngine;
using Xunit;

public class ToolTests : SceneTest
{
	/// <summary>
	/// The tweezers' resting y: drags start here and the tools come back here.
	/// </summary>
	const float Rest = -4.197214f;

	/// <summary>The tweezers and what DragPicker uses, as the treatment scene holds them.</summary>
	static DragPicker Tweezers()
	{
		// Placed at (1.8, Rest), so a press there reaches the tweezers.
		DragPicker picker = Make("Tweezers", 1.8f, Rest, typeof(DragPicker), typeof(Animator), typeof(MeshRenderer)).GetComponent<DragPicker>();
		picker.Cotton = Make("Cotton", 3f, -2f, typeof(Animator), typeof(BoxCollider));
		picker.PickerWithCotton = Hidden("PickerWithCotton");
		picker.PickerWithMedic = Hidden("PickerWithMedic");
		picker.Bottle = Make("Bottle", -1f, -1f, typeof(Animator), typeof(BoxCollider));
		picker.Pointer = Hidden("Pointer");
		picker.cotonpoint = Hidden("CottonPoint");
		picker.bottlepoint = Hidden("BottlePoint");
		picker.Injection = Make("Injection", 5f, -8f, typeof(Animator), typeof(BoxCollider));
		// The cleaning effect starts fully transparent, and its alpha rises while the tweezers are
		// held over its box.
		picker.CottonEffect = Make("CottonEffect", 0f, 1f, typeof(BoxCollider), typeof(tk2dSprite));
		picker.CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		picker.Detol = Make("Detol", 5f, -8f);
		picker.pbar = Hidden("ProgressBar");
		Make("Fill").transform.parent = picker.pbar.transform;
		picker.ToolParticle = Make("ToolParticle");
		return picker;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TweezersTakeCottonDipAndCleanTheWound(bool isScene)
	{
		GameManager.Instance.isScene = isScene;
		DragPicker picker = Tweezers();
		GameObject tweezers = picker.gameObject;
		// In a chest scene the injection starts hidden, and the tools must show it at the end.
		if (!isScene)
			picker.Injection.SetActive(false);

		// A drop at (-3, -4), on no target, sends the tweezers back to rest within 0.4 s.
		Drag(1.8f, Rest, -3f, -4f);
		Release();
		Engine.Step(0.4f);
		AssertAt(tweezers, 1.8f, Rest);

		Drag(1.8f, Rest, 3f, -2f);
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.PickerWithCotton.activeSelf);
		Assert.True(picker.bottlepoint.activeSelf);
		// MoveTo continues from the last pointer spot, (3, -2), to the bottle at (-1, -1).
		MoveTo(-1f, -1f);
		Release();
		// 3.5 s, or 210 frames, covers the dip. After it the tweezers hold medicine, rest at x 0
		// instead of 1.8, and the bottle has gone down to y -9.
		Engine.Step(3.5f);
		Assert.True(picker.PickerWithMedic.activeSelf);
		Assert.False(picker.PickerWithCotton.activeSelf);
		AssertAt(tweezers, 0f, Rest);
		AssertAt(picker.Bottle, -1f, -9f);

		Drag(0f, Rest, -3f, -4f);
		Release();
		Engine.Step(0.4f);
		AssertAt(tweezers, 0f, Rest);

		// Held over CottonEffect at (0, 1), the progress bar shows. After 2 s the effect's alpha
		// and the fill's y scale both pass 1, since the sprite colour is not clamped.
		Drag(0f, Rest, 0f, 1f);
		Assert.True(picker.pbar.activeSelf);
		Engine.Step(2f);
		Assert.True(picker.CottonEffect.GetComponent<tk2dSprite>().color.a > 1f);
		Assert.True(picker.pbar.transform.GetChild(0).localScale.y > 1f);
		Release();
		Engine.Step(1f);
		// 1 s after release the tweezers are off at x -7 and the Detol has risen from y -8 to -2.
		// The injection comes to (5, 2.48) in a back scene or to (0, -8) in a chest one.
		Assert.Equal(-7f, tweezers.transform.position.x);
		AssertAt(picker.Detol, 5f, -2f);
		if (isScene)
			AssertAt(picker.Injection, 5f, 2.48f);
		else
		{
			Assert.True(picker.Injection.activeSelf);
			AssertAt(picker.Injection, 0f, -8f);
		}
		Assert.False(picker.pbar.activeSelf);
		Assert.True(picker.ToolParticle.activeSelf);
		Assert.Null(tweezers.GetComponent<DragPicker>());
		// With DragPicker gone, a drag from (-7, 1) leaves the tweezers at x -7.
		Drag(-7f, 1f, 0f, -3f);
		Assert.Equal(-7f, tweezers.transform.position.x);
	}

	[Fact]
	public void TreatmentCapsUnlockTheirTools()
	{
		BackTreatment scene = Make("Controller").AddComponent<BackTreatment>();
		DragPicker picker = Tweezers();
		scene.Plucker = picker.gameObject;
		scene.Injection = picker.Injection;
		scene.BottleCap = Make("BottleCap");
		scene.BottolPoint = Make("BottlePoint");
		scene.InjectionBottleCap = Make("InjectionBottleCap");
		scene.injbottlepoint = Make("InjectionBottlePoint");
		// Animator and box start off, as at scene start, so the first press finds no box and the
		// particle stays on.
		foreach (GameObject tool in new[] { scene.Plucker, scene.Injection })
		{
			tool.GetComponent<Animator>().enabled = false;
			tool.GetComponent<BoxCollider>().enabled = false;
		}
		Engine.Frame();

		Press(1.8f, Rest);
		Release();
		Assert.True(picker.ToolParticle.activeSelf);

		scene.OnBottleCapClick();
		Assert.False(scene.BottleCap.activeSelf);
		Assert.False(scene.BottolPoint.activeSelf);
		Assert.True(scene.Plucker.GetComponent<Animator>().enabled);
		// After the bottle cap click the press reaches the tweezers and hides the tool particle.
		Press(1.8f, Rest);
		Assert.False(picker.ToolParticle.activeSelf);
		Release();

		scene.OnInjectionBottleCapClick();
		Assert.False(scene.InjectionBottleCap.activeSelf);
		Assert.False(scene.injbottlepoint.activeSelf);
		Assert.True(scene.Injection.GetComponent<Animator>().enabled);
		Assert.True(scene.Injection.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ScalpelCutsAtThePointerOrGoesBack()
	{
		DragScalpel scalpel = Make("Scalpel", 0f, -4.4f, typeof(DragScalpel), typeof(ScaleTo), typeof(AudioSource)).GetComponent<DragScalpel>();
		GameObject tool = scalpel.gameObject;
		ScaleTo pulse = tool.GetComponent<ScaleTo>();
		// The pulse scales between 0.45 and 0.55. A drag must switch it off, and a return must
		// switch it back on.
		pulse.ScaleDown = 0.45f;
		pulse.ScaleUp = 0.55f;
		pulse.Speed = 0.01f;
		tool.GetComponent<AudioSource>().enabled = false;
		// The parent setter keeps world position, so ScalCollider sits one unit above the
		// scalpel's grip.
		scalpel.ScalCollider = Make("ScalCollider", 0f, -3.4f, typeof(BoxCollider));
		scalpel.ScalCollider.transform.parent = tool.transform;
		scalpel.Pointer = Hidden("Pointer", 0f, 0f, typeof(BoxCollider));
		scalpel.Cut = Make("Cut", 1f, 0f);
		scalpel.Cut.transform.localScale = new Vector3(1f, 0f, 1f);
		scalpel.Retracter = Hidden("Retracter", 8f, -4f);
		scalpel.StarParticle = Hidden("StarParticle");

		// A drag off target still shows the pointer, placed at the Cut's spot (1, 0).
		Drag(0f, -4.4f, -2f, -3f);
		Assert.False(pulse.enabled);
		Assert.True(scalpel.Pointer.activeSelf);
		AssertAt(scalpel.Pointer, 1f, 0f);
		Release();
		Engine.Step(0.3f);
		AssertAt(tool, 0f, -4.4f);
		Assert.True(pulse.enabled);
		Assert.False(scalpel.Pointer.activeSelf);

		// The drop is at (1, -1), one unit below the Cut at (1, 0), the same offset as
		// ScalCollider has above the grip.
		Drag(0f, -4.4f, 1f, -1f);
		Assert.True(tool.GetComponent<AudioSource>().enabled);
		// 0.75 s in, the cut is about half grown. 1.5 s later it is whole, the retractor has moved
		// from x 8 to 0, and Find no longer returns the scalpel, since Find skips inactive and
		// removed objects.
		Engine.Step(0.75f);
		Assert.InRange(scalpel.Cut.transform.localScale.y, 0.4f, 0.6f);
		Engine.Step(1.5f);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.y);
		Assert.True(scalpel.StarParticle.activeSelf);
		Assert.True(scalpel.Retracter.activeSelf);
		AssertAt(scalpel.Retracter, 0f, -4f);
		Assert.Null(GameObject.Find("Scalpel"));
		Release();
	}

	[Fact]
	public void RetractorOpensTheSkinInTwoDrops()
	{
		DragRetractor retractor = Make("Retractor", 0f, -4f, typeof(DragRetractor), typeof(Animator), typeof(MeshRenderer)).GetComponent<DragRetractor>();
		retractor.Pointer = Hidden("Pointer", 0f, 0f, typeof(BoxCollider));
		retractor.Retracter1 = Hidden("Retracter1");
		retractor.Retracter2 = Hidden("Retracter2");
		retractor.NextButton = Make("NextButton", 8f, 3f);
		retractor.SkinOpening = Make("SkinOpening", 0f, 0f, typeof(Animator), typeof(AudioSource));
		retractor.SkinOpening.GetComponent<Animator>().enabled = false;
		retractor.SkinOpening.GetComponent<AudioSource>().enabled = false;
		retractor.ToolParticle = Make("ToolParticle");
		retractor.BaloonParticle = Hidden("BaloonParticle");

		Drag(0f, -4f, 0.54f, -0.92f);
		Assert.True(retractor.Retracter1.activeSelf);
		Release();
		// After a drop on Retracter1's spot, the retractor returns to y -4.57 rather than -4, and
		// the second drag starts there.
		Engine.Step(1.1f);
		AssertAt(retractor.gameObject, 0f, -4.57f);
		Assert.False(retractor.Retracter2.activeSelf);

		Drag(0f, -4.57f, 0.1f, -0.92f);
		Assert.True(retractor.Retracter2.activeSelf);
		Assert.False(retractor.GetComponent<MeshRenderer>().enabled);
		Release();
		// 1.6 s after release the skin opens and the retractors stand at x 1.59 and -0.98. 1.3 s
		// later the balloons show and the next button has come in to x 2.47.
		Engine.Step(1.6f);
		Assert.True(retractor.SkinOpening.GetComponent<Animator>().enabled);
		Assert.Equal(1.59f, retractor.Retracter1.transform.position.x);
		Assert.Equal(-0.98f, retractor.Retracter2.transform.position.x);
		Assert.False(retractor.BaloonParticle.activeSelf);
		Engine.Step(1.3f);
		Assert.True(retractor.BaloonParticle.activeSelf);
		Assert.True(retractor.ToolParticle.activeSelf);
		Assert.Equal(2.47f, retractor.NextButton.transform.position.x);
		Assert.Null(retractor.GetComponent<DragRetractor>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ElectrodesBringTheXrayMachineOnceBothArePlaced(bool firstOneFirst)
	{
		GameObject one = Make("Electrode1", -1.03f, -4.49f, typeof(DragElectrode1), typeof(Animator), typeof(AudioSource));
		GameObject two = Make("Electrode2", 0.8f, -4.49f, typeof(DragElectrode2), typeof(Animator), typeof(AudioSource));
		GameObject pointer = Hidden("Pointer", 0f, 0f, typeof(BoxCollider));
		GameObject background = Make("Background", 0f, 0f, typeof(tk2dSprite));
		background.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		GameObject machine = Make("Machine", 8f, 0f);
		GameObject xray = Hidden("Xray");
		GameObject xrayPointer = Hidden("XrayPointer");
		GameObject nextTool = Make("NextTool", 8f, -4f);
		GameObject particle = Make("ToolParticle");
		DragElectrode1 first = one.GetComponent<DragElectrode1>();
		first.Pointer = pointer; first.Electrode2 = two; first.Background = background; first.Machine = machine;
		first.Xray = xray; first.XrayPointer = xrayPointer; first.NextTool = nextTool; first.ToolParticle = particle;
		DragElectrode2 second = two.GetComponent<DragElectrode2>();
		second.Pointer = pointer; second.Electrode2 = one; second.Background = background; second.Machine = machine;
		second.Xray = xray; second.XrayPointer = xrayPointer; second.NextTool = nextTool; second.ToolParticle = particle;
		GameManager.Instance.isXrayDone = false;

		for (int i = 0; i < 2; i++)
		{
			// Both drop orders are run. After the first drop the machine must still be at x 8, and
			// after the second it must have moved.
			if (firstOneFirst == (i == 0))
				Drag(-1.03f, -4.49f, -0.187768f, -0.868176f);
			else
				Drag(0.8f, -4.49f, 0.6686892f, -0.7871631f);
			Release();
			Engine.Step(0.4f);
			Assert.Equal(i == 0, machine.transform.position.x == 8f);
		}
		// The electrodes end at fixed places, not where they were dropped: (-0.3, -1.2) and (1,
		// -1).
		AssertAt(one, -0.3f, -1.2f);
		AssertAt(two, 1f, -1f);
		// 1 s on the x-ray shows, and 0.5 s after that its pointer shows and the background is
		// opaque. 3.5 s later the background is hidden, isXrayDone is set, the machine and both
		// electrodes have left to x -8, and the next tool is at x 0.
		Engine.Step(1f);
		Assert.True(xray.activeSelf);
		Assert.False(xrayPointer.activeSelf);
		Engine.Step(0.5f);
		Assert.True(xrayPointer.activeSelf);
		Assert.True(background.GetComponent<tk2dSprite>().color.a >= 1f);
		Engine.Step(3.5f);
		Assert.False(background.activeSelf);
		Assert.True(GameManager.Instance.isXrayDone);
		Assert.Equal(-8f, machine.transform.position.x);
		Assert.Equal(-8f, one.transform.position.x);
		Assert.Equal(-8f, two.transform.position.x);
		Assert.Equal(0f, nextTool.transform.position.x);
		Assert.True(particle.activeSelf);
	}

	[Fact]
	public void DrillBoresSixHolesInOrder()
	{
		DragDrill drill = Make("Drill", 0f, -4.0211f, typeof(DragDrill), typeof(AudioSource), typeof(MeshRenderer), typeof(Animator)).GetComponent<DragDrill>();
		// As a child, DrillAfterPick keeps a local offset of (-0.85, 0.3) from the drill. The
		// drags below therefore put the grip at a hole plus (0.85, -0.3) to bring DrillAfterPick
		// over that hole.
		drill.DrillAfterPick = Hidden("DrillAfterPick", -0.85f, -3.7211f, typeof(BoxCollider));
		drill.DrillAfterPick.transform.parent = drill.transform;
		drill.DrillAfterPick.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1f);
		drill.Pointer = Hidden("Pointer", 0f, 0f, typeof(BoxCollider));
		drill.Pointer.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 1f);
		drill.DrillHoles = Make("DrillHoles");
		for (int i = 0; i < 6; i++)
		{
			GameObject hole = Hidden("Hole" + i, -2f + 0.8f * i, 0f);
			hole.transform.parent = drill.DrillHoles.transform;
		}
		drill.Rod = Make("Rod", 0f, -9f);
		drill.Tray = Make("Tray", 0f, -4.09f);
		drill.ToolParticle = Make("ToolParticle");

		// Aimed at hole 1, at (-1.2, 0), before hole 0 is bored: the hole stays hidden and the
		// drill goes back.
		Drag(0f, -4.0211f, -1.2f + 0.85f, -0.3f);
		Release();
		Engine.Step(0.4f);
		Assert.False(drill.DrillHoles.transform.GetChild(1).gameObject.activeSelf);
		AssertAt(drill.gameObject, 0f, -4.0211f);

		for (int i = 0; i < 6; i++)
		{
			Transform hole = drill.DrillHoles.transform.GetChild(i);
			Drag(0f, -4.0211f, hole.position.x + 0.85f, hole.position.y - 0.3f);
			// Hole 0's x scale reads 0 while it is being drilled and 1 on every later pass.
			Assert.Equal(i == 0 ? 0f : 1f, drill.DrillHoles.transform.GetChild(0).localScale.x);
			Release();
			// Each hole shows and is about half grown 1 s after release, and is whole 1.5 s later.
			Engine.Step(1f);
			Assert.True(hole.gameObject.activeSelf);
			Assert.InRange(hole.localScale.x, 0.4f, 0.6f);
			Engine.Step(1.5f);
			Assert.Equal(1f, hole.localScale.x);
		}
		// After the sixth hole the drill is off at x -8. 0.5 s later the rod has risen to (0, -4).
		Assert.Equal(-8f, drill.transform.position.x);
		Engine.Step(0.5f);
		AssertAt(drill.Rod, 0f, -4f);
		Assert.True(drill.ToolParticle.activeSelf);
		Assert.Null(drill.GetComponent<DragDrill>());
	}

	[Fact]
	public void BoneGraftClosesTheBones()
	{
		DragFusionBone graft = Make("Graft", 0f, -4.0211f, typeof(DragFusionBone), typeof(Animator)).GetComponent<DragFusionBone>();
		graft.FusionBone = Hidden("FusionBone", 1.5f, 0.5f);
		graft.Pointer = Hidden("Pointer", 0f, 0f, typeof(BoxCollider));
		graft.LowerBone = Make("LowerBone", 0f, -2f);
		graft.UpperBone = Make("UpperBone", 0f, 1f);
		graft.LowerClamp = Make("LowerClamp");
		graft.UpperClamp = Make("UpperClamp");
		graft.Clamp = Make("Clamp");
		graft.Wrench = Make("Wrench", 0f, -9f);
		graft.ToolParticle = Make("ToolParticle");

		Drag(0f, -4.0211f, 1.5f, 0.5f);
		Assert.True(graft.FusionBone.activeSelf);
		Release();
		Engine.Step(2.5f);
		Assert.Equal(0f, graft.transform.localScale.x);
		Assert.Equal(-8f, graft.UpperClamp.transform.eulerAngles.z);
		Assert.Equal(8f, graft.LowerClamp.transform.eulerAngles.z);
		Assert.Equal(-0.7247735f, graft.UpperBone.transform.position.y);
		Assert.Equal(-1.096501f, graft.LowerBone.transform.position.y);
		Assert.Equal(-8f, graft.Clamp.transform.position.x);
		Assert.Equal(-4f, graft.Wrench.transform.position.y);
		Assert.Null(graft.GetComponent<DragFusionBone>());
	}

	/// <summary>
	/// stitchStart is the pin's y before it leaves, and the pin ends 5 below it: at -1.27632 in a
	/// back scene and -0.8 in a chest one.
	/// </summary>
	[Theory]
	[InlineData(true, 3.72368f)]
	[InlineData(false, 4.2f)]
	public void PinStitchesTheWound(bool isScene, float stitchStart)
	{
		GameManager.Instance.isScene = isScene;
		DragPin pin = Make("Pin", 0f, -4.0211f, typeof(DragPin), typeof(MeshRenderer), typeof(Animator)).GetComponent<DragPin>();
		pin.Pointer = Hidden("Pointer");
		pin.PinAfterPick = Hidden("PinAfterPick", 0f, 0f, typeof(Animator));
		pin.WoundPart = Make("WoundPart", 0f, 2f, typeof(BoxCollider));
		pin.WoundAnim = Hidden("WoundAnim", 0f, 0f, typeof(Animator));
		pin.WoundStitchAnim = Hidden("WoundStitchAnim");
		pin.Bandage = Make("Bandage", 0f, -9f);
		pin.ToolParticle = Make("ToolParticle");
		pin.Skin = Hidden("Skin");

		Drag(0f, -4.0211f, 0f, 2f);
		Assert.True(pin.Skin.activeSelf);
		Release();
		// 1 s after the drop the stitching shows. The skin is still shown 8 s after the drop and
		// is gone by 9 s, when the bandage is at y -4.
		Engine.Step(1f);
		Assert.True(pin.WoundStitchAnim.activeSelf);
		Assert.True(pin.PinAfterPick.GetComponent<Animator>().enabled);
		Engine.Step(7f);
		Assert.True(pin.Skin.activeSelf);
		Engine.Step(1f);
		Assert.False(pin.Skin.activeSelf);
		Assert.Equal(-4f, pin.Bandage.transform.position.y);
		Assert.Equal(-8f, pin.transform.position.x);
		Assert.Equal(stitchStart - 5, pin.transform.position.y);
		Assert.Null(pin.GetComponent<DragPin>());
	}

	[Fact]
	public void FreeDragStaysInsideTheTable()
	{
		GameObject go = Make("Organ", 0f, 0f, typeof(DragObject));
		// The organ keeps the press offset: pressed at (0.2, 0.1) and dragged to (2.2, 1.1), it
		// sits at (2, 1).
		Drag(0.2f, 0.1f, 2.2f, 1.1f);
		AssertAt(go, 2f, 1f);
		// Moves that would put it at x 6 or at y -3.2 leave it at (2, 1), while (-4.9, -2.9) is
		// allowed.
		MoveTo(6.2f, 1.1f, 1);
		AssertAt(go, 2f, 1f);
		MoveTo(2.2f, -3.1f, 1);
		AssertAt(go, 2f, 1f);
		MoveTo(-4.7f, -2.8f, 1);
		AssertAt(go, -4.9f, -2.9f);
	}

	[Fact]
	public void PulseAndBalloonEffects()
	{
		ScaleTo pulse = Make("Pulse").AddComponent<ScaleTo>();
		pulse.ScaleDown = 0.5f;
		pulse.ScaleUp = 1f;
		pulse.Speed = 0.25f;
		float[] seen = new float[4];
		for (int i = 0; i < 4; i++)
		{
			Engine.Frame();
			seen[i] = pulse.transform.localScale.y;
		}
		// With Speed 0.25 the frames give y scales of 0.75, 0.75, 1 and 0.75, between 0.5 and 1,
		// and z is set to 0. Once the pulse is disabled it holds its last scale.
		Assert.Equal(new[] { 0.75f, 0.75f, 1f, 0.75f }, seen);
		Assert.Equal(0f, pulse.transform.localScale.z);
		pulse.enabled = false;
		Engine.Step(0.5f);
		Assert.Equal(0.75f, pulse.transform.localScale.y);

		GameObject balloon = Make("Balloon", 1f, 0f, typeof(BaloonParticle));
		// The balloon rises with x unchanged: y is between 8 and 8.8 after 0.75 s, and 16.8 after
		// 1.55 s.
		Engine.Step(0.75f);
		Assert.InRange(balloon.transform.position.y, 8f, 8.8f);
		Engine.Step(0.8f);
		AssertAt(balloon, 1f, 16.8f);
	}
}
