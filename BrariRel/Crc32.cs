using System;
using System.Security.Cryptography;

namespace BrariRel
{
    /// <summary>CRC32 is a data integrity hashing algorithm.</summary> 
    public sealed class Crc32 : HashAlgorithm
    {
        /// <summary>Initializes a new instance of the Crc32 class using the default polynomial.</summary> 
        public Crc32() : this(CRC_POLYNOM_DEFAULT) { }

        /// <summary>Initializes a new instance of the Crc32 class using a specific polynom.</summary> 
        public Crc32(uint polynom)
        {
            // constructs the Crc table
            crcTable = InitializeTable(polynom);
            //reset the hash
            Initialize();
        }

        /// <summary>Pushes input data through the hash algorithm.</summary> 
        /// <param name="array">Byte array containing the data to hash.</param> 
        /// <param name="ibStart">Where in the stream does the hashable data start.</param> 
        /// <param name="cbSize">The number of bytes to hash from the input.</param> 
        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            hash = DoHash(hash, array, ibStart, cbSize);
        }

        /// <summary>Resets internals.</summary> 
        public override void Initialize()
        {
            hash = CRC_SEED;
        }

        /// <summary>Pushes input data through the hash algorithm.</summary> 
        /// <returns>Hash of input data in byte array format.</returns> 
        protected override byte[] HashFinal()
        {
            byte[] result = BitConverter.GetBytes(~hash);
            Array.Reverse(result);

            //The hashsize is specified in bits, so we'll always produce
            //four bytes for an Crc32 hash.
            HashValue = result;
            return result;
        }

        #region private members

        /// <summary>
        /// The standard Crc polynomial.
        /// </summary> 
        public const UInt32 CRC_POLYNOM_DEFAULT = 0xEDB88320;
        private const UInt32 CRC_SEED = 0xFFFFFFFF;

        #region calculation

        /// <summary> 
        /// Actual hash calculation for chunk of memory</summary>  
        /// <param name="checksum">Intial value for checksum, used for recalculation</param> 
        /// <param name="array">Input data array</param> 
        /// <param name="ibStart">Offset to start reading from array from</param> 
        /// <param name="cbSize">Bytes to read</param> 
        /// <returns>Crc32 calculated checksum</returns> 
        private UInt32 DoHash(UInt32 checksum, byte[] array, int ibStart, int cbSize)
        {
            //process all data in sequence
            for (int i = ibStart; i < ibStart + cbSize; i++)
            {
                //add data byte to checksum and do some shifts 
                unchecked
                {
                    checksum = crcTable[(checksum ^ array[i]) & 0xFF] ^ (checksum >> 8);
                }
            }

            return checksum;
        }

        #endregion

        #region form crc lookup table

        /// <summary> 
        /// Initializes the table of checksums according to polynom.</summary> 
        /// <returns>Return table of 256 checksums</returns> 
        private UInt32[] InitializeTable(UInt32 polynom)
        {
            UInt32[] table = new UInt32[CHECKSUM_TABLE_SIZE];

            // 256 values representing ASCII character codes. 
            for (UInt32 i = 0; i < CHECKSUM_TABLE_SIZE; i++)
            {
                UInt32 crc = i;

                //Now calculate checksum for each byte using CRC polynom 
                for (UInt32 j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                        crc = (crc >> 1) ^ polynom;
                    else
                        crc >>= 1;
                }

                table[i] = crc;
            }

            return table;
        }

        #endregion

        #region data

        /// <summary>
        /// Contains active checksum, must be inverted at the end of calculation
        /// </summary>
        private UInt32 hash;

        /// <summary>
        /// Table of 256 values that represent all possible byte combinations.
        /// </summary>
        private readonly UInt32[] crcTable;

        /// <summary>
        /// Number of expected checksums (2^8)
        /// </summary>
        private const int CHECKSUM_TABLE_SIZE = 256;

        #endregion

        #endregion
    }
}
