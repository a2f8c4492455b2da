/*
 * Pulls the player's inventory out of the world's local player record by searching raw bytes
 * rather than parsing tags. inventoryRead loads the record into globs, finds the inventory list
 * and a second pattern that bounds it, and reads the slot count. It then calls arrayFill once per
 * field, and each pass searches that bounded region with findBytes. The found positions are left
 * in globs fields as well as the returned array, and every failure shows a dialog and returns
 * null.
 */
using UnityEngine;

public class nbtQuickDirty : MonoBehaviour {
    public static int[, ] inventoryRead() {
        int[, ] inventorySlots = null;
        string path = globs.directoriesWorlds[globs.directoryIndexCurrent] + "db/";

        string table = "~local_player";
        // The record is kept in globs.local_player for later use; fewer than two bytes counts as a
        // failed read.
        globs.local_player = wrapperC.leveldbRead(path, table, 0);
        if (globs.local_player.Length < 2) {
            dialogs.show("Error in reading MCPE world!", "Error in reading MCPE world!", "Cancel", "Okay");
            return inventorySlots;
        }
        byte[] byteSearchFor = {
            0x09, 0x09, 0x00, //              TAG_List(9)
            0x49, 0x6E, 0x76, 0x65, 0x6E, 0x74, 0x6F, 0x72, 0x79, //     String | Inventory
        };
        // This is the index of the pattern's first byte. The pattern is 12 bytes, so start+12
        // holds the list element type and start+13 to start+16 hold the count.
        globs.posInventoryStart = findBytes(byteSearchFor, globs.local_player, 0, 0);
        // Ensures start+16 is a valid index for the count read below.
        if (globs.posInventoryStart < 0 || globs.posInventoryStart + 16 >= globs.local_player.Length) {
            dialogs.error("Your player's records are corrupted!");
            return null;
        }
        // Four bytes, first least significant: 3,0,0,0 gives 3, and 0,1,0,0 gives 256.
        globs.posInventorySlotsCount = globs.local_player[globs.posInventoryStart + 13] + (256 * globs.local_player[globs.posInventoryStart + 14]) + (256 * 256 * globs.local_player[globs.posInventoryStart + 15]) + (256 * 256 * globs.local_player[globs.posInventoryStart + 16]);
        byte[] byteSearchFor2 = {
            0x01,
            0x0c, 0x00,
            0x49, 0x6e, 0x76, 0x75, 0x6c, 0x6e, 0x65, 0x72, 0x61, 0x62, 0x6c, 0x65

        };
        // Searched from the start of the record; this index becomes the exclusive end of every
        // field search.
        globs.posInventoryEnds = findBytes(byteSearchFor2, globs.local_player, 0, 0);
        if (globs.posInventoryEnds < 0) {
            dialogs.error("Your player's records are corrupted!");
            return null;
        }
        // Keeps the row count positive and no larger than the record, which bounds the array
        // allocation.
        if (globs.posInventorySlotsCount < 1 || globs.posInventorySlotsCount > globs.local_player.Length) {
            dialogs.error("Your player's records are corrupted!!");
            return null;
        }
        // Columns: 0 Count, 1 Damage, 2 Slot, 3 and 4 the two id bytes.
        inventorySlots = new int[globs.posInventorySlotsCount, 5];

        int orderInArray = 0;
        byte[] byteArrayIn = {
            0x01, 0x05, 0x00, //                   TAG_Byte(1); "Count"
            0x43, 0x6f, 0x75, 0x6e, 0x74 //         String(5); "Count"
        };
        inventorySlots = arrayFill(inventorySlots, globs.local_player, orderInArray, byteArrayIn, globs.posInventoryStart, globs.posInventoryEnds, globs.posInventorySlotsCount);
        orderInArray++;
        byteArrayIn = new byte[]
        {
            0x02, 0x06, 0x00, //                   TAG_Short(2); "Damage"
            0x44, 0x61, 0x6D, 0x61, 0x67, 0x65 //   String(6); "Damage"
        };
        inventorySlots = arrayFill(inventorySlots, globs.local_player, orderInArray, byteArrayIn, globs.posInventoryStart, globs.posInventoryEnds, globs.posInventorySlotsCount);
        orderInArray++;
        byteArrayIn = new byte[]
        {
            0x01, 0x04, 0x00, //                   TAG_Byte(1); "Slot"
            0x53, 0x6c, 0x6f, 0x74 //               String(4); "Slot"
        };
        inventorySlots = arrayFill(inventorySlots, globs.local_player, orderInArray, byteArrayIn, globs.posInventoryStart, globs.posInventoryEnds, globs.posInventorySlotsCount);

        orderInArray++;
        byteArrayIn = new byte[]
        {
            0x02, 0x02, 0x00, //                   TAG_Short(2); "id"
            0x69, 0x64 //                           String(2); "id"
        };
        // isId makes arrayFill write the two id bytes into columns 3 and 4 separately instead of
        // combining them.
        inventorySlots = arrayFill(inventorySlots, globs.local_player, orderInArray, byteArrayIn, globs.posInventoryStart, globs.posInventoryEnds, globs.posInventorySlotsCount, true);
        return inventorySlots;
    }

    /// <summary>
    /// Fills one column for each occurrence of the pattern between posInventoryStart and
    /// posInventoryEnds, in the order they appear. Row n holds the nth match rather than the slot
    /// whose Slot value is n, and rows with no match keep 0.
    /// </summary>
    static int[, ] arrayFill(int[, ] inventorySlots, byte[] byteSearchIn, int orderInArray, byte[] byteSearchFor, int posInventoryStart, int posInventoryEnds, int posInventorySlotsCount, bool isId = false) {
        int slotNumber = 0;
        int position = posInventoryStart;
        while (position != -1 && slotNumber < posInventorySlotsCount) {
            // Starting at position + 1 skips the match just used; the first search begins one byte
            // after the inventory start.
            position = findBytes(byteSearchFor, byteSearchIn, position + 1, posInventoryEnds);
            if (position != -1 && slotNumber < posInventorySlotsCount) {
                int valuePos = position + byteSearchFor.Length;
                // A byte tag, whose pattern starts with 0x01, needs one value byte; shorts and id
                // need two, otherwise the pass stops.
                if (valuePos >= byteSearchIn.Length || ((isId || byteSearchIn[position] != 0x01) && valuePos + 1 >= byteSearchIn.Length)) {
                    break;
                }
                if (isId) {
                    inventorySlots[slotNumber, orderInArray] = byteSearchIn[position + byteSearchFor.Length];
                    inventorySlots[slotNumber, orderInArray + 1] = byteSearchIn[position + byteSearchFor.Length + 1];
                } else {
                    if (byteSearchIn[position] == 0x01) {
                        inventorySlots[slotNumber, orderInArray] = byteSearchIn[position + byteSearchFor.Length];
                    } else {
                        // First byte is low: 0x2C 0x01 gives 44 + 256 = 300.
                        inventorySlots[slotNumber, orderInArray] = byteSearchIn[position + byteSearchFor.Length] + (byteSearchIn[position + byteSearchFor.Length + 1] * 256);
                    }
                }
                slotNumber++;
            }
        }
        return inventorySlots;
    }

    /// <summary>
    /// Returns the first index in [startPosition, endPosition) where the whole pattern matches, or
    /// -1; an endPosition of 0 means the array length. Only the start index is bounded, so a match
    /// may extend past endPosition, and bytes past the array end count as a mismatch. byteSearchFor
    /// must not be empty.
    /// </summary>
    public static int findBytes(byte[] byteSearchFor, byte[] byteSearchIn, int startPosition = 0, int endPosition = 0) {
        bool returnTrue = false;
        int ans = -1;
        int endCount = 0;
        if (endPosition == 0) {
            endCount = byteSearchIn.Length;
        } else {
            endCount = endPosition;
        }
        for (int i = startPosition; i < endCount; i++) {
            if (byteSearchFor[0] == byteSearchIn[i]) // segment of byteSearchFor found in byteSearchIn
            {
                returnTrue = true;
                for (int j = 0; j < byteSearchFor.Length; j++) {
                    if (i + j < byteSearchIn.Length && (byteSearchFor[j] == byteSearchIn[i + j])) {
                        returnTrue = true;
                        ans = i;
                    } else {
                        returnTrue = false;
                        ans = -1;
                        break;
                    }
                }
                if (returnTrue) {
                    ans = i;
                } else {
                    ans = -1;
                }
            }
            // The scan ends at the first full match.
            if (returnTrue) {
                ans = i;
                break;
            }
        }
        return ans;
    }

}
