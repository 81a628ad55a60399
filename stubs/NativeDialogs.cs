// Stand-in for the native dialog plug-in, which can't run here: it prints each dialog and reads the
// pressed button from standard input (for a prompt, its text first); at the end of input the
// button is empty.
using System;

public class NativeDialogs {
	public static NativeDialogs Instance { get; } = new NativeDialogs ();

	public void ShowMessageBox (string title, string message, string[] buttons, bool cancelable, Action<string> callback) {
		Print (title, message, buttons);
		callback (Console.ReadLine () ?? string.Empty);
	}

	public void ShowPromptMessageBox (string title, string message, string text, string[] buttons, bool cancelable, Action<string, string> callback) {
		Print (title, message + " " + text, buttons);
		string prompt = Console.ReadLine () ?? string.Empty;
		callback (prompt, Console.ReadLine () ?? string.Empty);
	}

	static void Print (string title, string message, string[] buttons) {
		Console.WriteLine (title + " " + message + " [" + string.Join (" | ", buttons) + "]");
	}
}
