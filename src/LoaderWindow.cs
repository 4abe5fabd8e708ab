/*
 * Hides the loader window hideAfter seconds after Start, or sooner when the application loses
 * focus if hideOnFocusLost is set.
 */
using BI.Windows;
using UnityEngine;

public class LoaderWindow : Window {

	public float hideAfter = 3f;
	public bool hideOnFocusLost = true;

	protected override void Start () {
		// Invoke finds Hide by this name string, so renaming Hide stops the timed hide with no
		// compile error.
		Invoke("Hide", hideAfter);
		base.Start();
	}

	void OnApplicationFocus (bool focus) {
		if(hideOnFocusLost && !focus) Hide();
	}

}
