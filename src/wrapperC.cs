/*
 * Opens the world's database for each single read or write and closes it again, so no handle is
 * held between calls. Both public methods go through open, which destroys its options, frees any
 * error string and gives IntPtr.Zero on failure. Reading never creates a database, while writing
 * creates one if it is missing. Each native buffer LevelDB returns is copied or freed before the
 * method returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

// The world records, through the C API of Debian's LevelDB (libleveldb1d).
public static class wrapperC {
	const string lib = "libleveldb.so.1d";
	[DllImport (lib)] static extern IntPtr leveldb_options_create ();
	[DllImport (lib)] static extern void leveldb_options_set_create_if_missing (IntPtr options, byte value);
	[DllImport (lib)] static extern void leveldb_options_destroy (IntPtr options);
	[DllImport (lib)] static extern IntPtr leveldb_open (IntPtr options, string name, out IntPtr errptr);
	[DllImport (lib)] static extern void leveldb_close (IntPtr db);
	[DllImport (lib)] static extern IntPtr leveldb_readoptions_create ();
	[DllImport (lib)] static extern void leveldb_readoptions_destroy (IntPtr options);
	[DllImport (lib)] static extern IntPtr leveldb_writeoptions_create ();
	[DllImport (lib)] static extern void leveldb_writeoptions_destroy (IntPtr options);
	/// <summary>
	/// LevelDB allocates the returned value and any error string, so each must be released with
	/// leveldb_free. Lengths are size_t, hence UIntPtr.
	/// </summary>
	[DllImport (lib)] static extern IntPtr leveldb_get (IntPtr db, IntPtr options, byte[] key, UIntPtr keylen, out UIntPtr vallen, out IntPtr errptr);
	[DllImport (lib)] static extern void leveldb_put (IntPtr db, IntPtr options, byte[] key, UIntPtr keylen, byte[] val, UIntPtr vallen, out IntPtr errptr);
	[DllImport (lib)] static extern void leveldb_free (IntPtr ptr);

	static IntPtr open (string path, bool createIfMissing) {
		IntPtr tempOptions = leveldb_options_create ();
		// The C API takes booleans as an unsigned char, 1 or 0.
		leveldb_options_set_create_if_missing (tempOptions, (byte)(createIfMissing ? 1 : 0));
		IntPtr tempError;
		IntPtr tempDb = leveldb_open (tempOptions, path, out tempError);
		leveldb_options_destroy (tempOptions);
		// On failure the error string is freed and the caller sees IntPtr.Zero, as from a failed
		// open.
		if (tempError != IntPtr.Zero) {
			leveldb_free (tempError);
			return IntPtr.Zero;
		}
		return tempDb;
	}

	// the value of key, at most maxLength bytes of it (0: all); empty when the world or the key can't be read
	public static byte[] leveldbRead (string path, string key, int maxLength) {
		IntPtr tempDb = open (path, false);
		if (tempDb == IntPtr.Zero) {
			return new byte[0];
		}
		byte[] tempKey = Encoding.UTF8.GetBytes (key);
		IntPtr tempOptions = leveldb_readoptions_create ();
		UIntPtr tempLength;
		IntPtr tempError;
		IntPtr tempValue = leveldb_get (tempDb, tempOptions, tempKey, (UIntPtr)tempKey.Length, out tempLength, out tempError);
		leveldb_readoptions_destroy (tempOptions);
		byte[] tempResult = new byte[0];
		// A missing key gives a null value and no error, so the result stays empty, just as when
		// the read fails.
		if (tempValue != IntPtr.Zero) {
			int tempCount = (int)tempLength;
			// Example: a 300-byte value with maxLength 100 copies the first 100 bytes; with
			// maxLength 0 or 500, all 300 are copied.
			if (maxLength > 0 && maxLength < tempCount) {
				tempCount = maxLength;
			}
			tempResult = new byte[tempCount];
			Marshal.Copy (tempValue, tempResult, 0, tempCount);
			leveldb_free (tempValue);
		}
		if (tempError != IntPtr.Zero) {
			leveldb_free (tempError);
		}
		leveldb_close (tempDb);
		return tempResult;
	}

	// false when it can't be written, as when the world is open elsewhere (LevelDB's lock)
	public static bool leveldbWrite (string path, string key, byte[] value) {
		IntPtr tempDb = open (path, true);
		if (tempDb == IntPtr.Zero) {
			return false;
		}
		byte[] tempKey = Encoding.UTF8.GetBytes (key);
		IntPtr tempOptions = leveldb_writeoptions_create ();
		IntPtr tempError;
		leveldb_put (tempDb, tempOptions, tempKey, (UIntPtr)tempKey.Length, value, (UIntPtr)value.Length, out tempError);
		leveldb_writeoptions_destroy (tempOptions);
		// The database is closed before the error is checked, so its lock is released on success
		// and on failure alike.
		leveldb_close (tempDb);
		if (tempError != IntPtr.Zero) {
			leveldb_free (tempError);
			return false;
		}
		return true;
	}
}
