/*
 * Scans a byte buffer for tag type bytes and records each tag's name and value in the shared
 * static Tags dictionary. Load resets the shared statics and then walks the buffer, using
 * counterBytes as a cursor. nameGet and getBigEndian each read from that cursor and move it
 * forward, so the reads must happen in the order the data lies. Compounds are not tracked as
 * nesting: their children land in the same flat dictionary, and a later tag with the same name
 * overwrites an earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

// --- Structure of tags ------------------------------
// https://minecraft.gamepedia.com/NBT_format#Binary_format
// Byte; 1; A signed integer (-128 to 127)
// Short; 2; A signed integer (-32,768 to 32,767)
// Int; 3; A signed integer (-2,147,483,648 to 2,147,483,647)
// Long; 4; A signed integer (-9,223,372,036,854,775,808 to 9,223,372,036,854,775,807)
// Float; 5; A floating point value (decimal), single precision
// Double; 6; A floating point value (decimal), double precision
// Byte Array; 7; TAG_Int telling the number of bytes, followed by the bytes
// String; 8; TAG_Short telling the number of bytes, followed by a string in UTF-8
// List; 9; A single byte tag type, TAG_Int length, then that amount of payload entries of that type
// Compound; 10; A list of named entries that are not ended with the byte 0
// Int array; 11; TAG_Int length, then that amount of int values
// Long Array; 12; TAG_Int length, then that amount of long values
// --- Structure of tags ------------------------------  

public class NbtReader : MonoBehaviour {
    /// <summary>
    /// Rebuilt by every Load; maps a tag name to its value, flat for the whole buffer.
    /// </summary>
    public static Dictionary < string, object > Tags = null;
    public static byte[] bytes;
    /// <summary>
    /// Read cursor into bytes, shared by Load, nameGet and getBigEndian; each read moves it past
    /// what it consumed.
    /// </summary>
    public static int counterBytes = 0;
    public static List < object > testo = new List < object > ();

    public static bool Load(byte[] values) {
        Tags = new Dictionary < string, object > ();
        counterBytes = 0;
        bytes = values;
        Dictionary < string, int > airTag = new Dictionary < string, int > ();
        airTag.Add("type", 2);
        airTag.Add("value", 347);
        Tags.Add("Air", airTag);

        Tags["Air"] = new { type = 2 , value = 347 };
        // Only the first 60 bytes are scanned; the length check stops earlier for shorter buffers.
        while (counterBytes < 60 && counterBytes < bytes.Length) {
            switch (bytes[counterBytes]) {
                case 0:
                    // TAG_End; 0; TAG has no name and value, indicating the END of a TAG_Compound tag.
                    counterBytes++;
                    break;

                case 1:
                    counterBytes++;
                    // The indexer argument is evaluated first: the two-byte name length, then the
                    // name bytes, then one value byte read as 0 to 255.
                    Tags[nameGet(getBigEndian(2))] = getBigEndian(1);
                    // TAG_Byte
                    // Name for the tag read first. (It may have no name.)
                    // Then a signed 8 - bit value.
                    break;

                case 2:
                    counterBytes++;
                    Tags[nameGet(getBigEndian(2))] = getBigEndian(2);
                    // TAG_Short;
                    // Name for the tag read first. (It may have no name.)
                    // Then a signed big-endian 16-bit integer.
                    break;

                case 9:
                    counterBytes++;
                    string listName = nameGet(getBigEndian(2));
                    // Skips the list's element type byte, so the stored value is the 4-byte entry
                    // count; the entries that follow are then scanned as ordinary bytes.
                    counterBytes++;
                    Tags[listName] = getBigEndian(4);
                    // TAG_List
                    // Name for the tag read first. (It may have no name.)
                    // Then a single byte indicating the ID of the tag type from which all the tags in this list are of.
                    // ^may be TAG_End if count == 0
                    // Then a big-endian signed 32-bit integer(4 bytes) indicating the number of tags in this tag list.
                    // Then that amount of entries follow of the given tag ID without each containing the type byte or name(as they all share the same type and the name was already given at the start of this list).
                    break;

                case 10:
                    counterBytes++;
                    // The name is consumed and dropped; the compound's children are then read by
                    // the same loop into the flat Tags.
                    nameGet(getBigEndian(2));
                    break;

                default:
                    // Unknown type bytes advance the cursor by one byte only.
                    counterBytes++;
                    break;
            }
        }

        return true;
    }

    static string nameGet(int len) {
        // When the name would run past the buffer, the cursor is left where it is and a marker
        // string is returned.
        if ((counterBytes + len) > (bytes.Length)) {
            return "errorErrorError";
        }
        string str = string.Empty;
        for (int i = 0; i < len; i++) {
            // Each byte becomes one char, so a multi-byte UTF-8 character comes out as several
            // separate chars.
            str += System.Convert.ToChar(bytes[counterBytes]);
            counterBytes++;
        }
        return str;
    }

    static int getBigEndian(int len) {
        if ((counterBytes + len) > (bytes.Length)) {
            return 0;
        }
        int outInt = 0;
        for (int i = 0; i < len; i++) {
            // The first byte is least significant: bytes 0x05 0x01 give 5 + 1*256 = 261. Bytes are
            // unsigned, so no result is negative. Past the end, 0 is returned and the cursor does
            // not move.
            outInt += bytes[counterBytes] * (int) System.Math.Pow(256, i);
            counterBytes++;
        }
        return outInt;
    }

}
