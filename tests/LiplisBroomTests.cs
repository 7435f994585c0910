/*
 * Runs the LiplisBroom program through its entry point with command-line switches and checks which
 * files survive. Each test builds its files in a fresh temp folder. xUnit makes a new class
 * instance per test, so the field initializer creates that folder and Dispose deletes it.
 * getFileList is also called directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using Broom = LiplisBroom.LiplisBroom;

public class LiplisBroomTests : IDisposable
{
	// Starts the program as a user does: its entry point with the typed arguments.
	static int run(params string[] args)
	{
		// Main takes one string[] parameter, so args is wrapped in an object[] of length one; the
		// cast to int needs Main to return int.
		return (int)typeof(Broom).Assembly.EntryPoint!.Invoke(null, new object[] { args })!;
	}

	static string newFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Creating the sub folder also creates dir, which the getFileList test relies on.
		Directory.CreateDirectory(Path.Combine(dir, "sub"));
		return dir;
	}

	// Each test gets its own new temp folder, removed after it.
	readonly string dir = newFolder();

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	[Fact]
	public void allDeletesFilesAtEveryDepthAndKeepsFolders()
	{
		string target = Path.Combine(dir, "target");
		Directory.CreateDirectory(Path.Combine(target, "sub"));
		File.WriteAllText(Path.Combine(target, "a.txt"), "x");
		File.WriteAllText(Path.Combine(target, "sub", "noext"), "x");
		// This file sits outside target, to show /a stays within the path it is given.
		File.WriteAllText(Path.Combine(dir, "beside.txt"), "x");

		Assert.Equal(0, run("/a", target));

		Assert.Empty(Directory.GetFiles(target, "*", SearchOption.AllDirectories));
		Assert.True(Directory.Exists(Path.Combine(target, "sub")));
		Assert.True(File.Exists(Path.Combine(dir, "beside.txt")));
	}

	[Fact]
	public void oneDeletesOnlyThatFile()
	{
		File.WriteAllText(Path.Combine(dir, "a.txt"), "x");
		File.WriteAllText(Path.Combine(dir, "b.txt"), "x");

		Assert.Equal(0, run("/o", Path.Combine(dir, "a.txt")));

		Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
		Assert.True(File.Exists(Path.Combine(dir, "b.txt")));
	}

	[Fact]
	public void getFileListFindsMatchesInSubfolders()
	{
		File.WriteAllText(Path.Combine(dir, "a.log"), "x");
		File.WriteAllText(Path.Combine(dir, "sub", "b.log"), "x");
		File.WriteAllText(Path.Combine(dir, "c.txt"), "x");
		List<string> result = new List<string>();

		Broom.getFileList(dir, "*.log", ref result);

		// The order of matches is not asserted, so the list is sorted before comparing.
		result.Sort();
		Assert.Equal(new[] { Path.Combine(dir, "a.log"), Path.Combine(dir, "sub", "b.log") }, result);
	}

	[Fact]
	public void mistakesDeleteNothingAndReturnZero()
	{
		string file = Path.Combine(dir, "a.txt");
		File.WriteAllText(file, "x");

		Assert.Equal(0, run("/a", Path.Combine(dir, "missing")));
		Assert.Equal(0, run("/o", Path.Combine(dir, "missing.txt")));
		// An unknown switch, no arguments and an extra argument are each expected to return 0 and
		// leave the file in place.
		Assert.Equal(0, run("/x", file));
		Assert.Equal(0, run());
		Assert.Equal(0, run("/o", file, "extra"));

		Assert.True(File.Exists(file));
	}
}
