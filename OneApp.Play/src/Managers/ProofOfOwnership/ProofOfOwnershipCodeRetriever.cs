/*
 * Turns a user ID into a 16-bit code: its UTF-8 bytes are hashed with SHA-256 and the first two
 * hash bytes become an unsigned short.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace OneApp.Play.Managers.ProofOfOwnership
{
    public class ProofOfOwnershipCodeRetriever
    {
        public ushort GetUserOwnershipCode(string userId)
        {
            var testCompanyProductArray = new List<byte>();

            var moveTypeArray = Encoding.UTF8.GetBytes(userId);
            testCompanyProductArray.AddRange(moveTypeArray);

            var hashedSetupArray = SHA256.Create().ComputeHash(testCompanyProductArray.ToArray());

            // BitConverter uses host byte order, so little-endian machines treat byte 0 as the low
            // byte.
            return BitConverter.ToUInt16(new[] { hashedSetupArray[0], hashedSetupArray[1] });
        }

    }
}
