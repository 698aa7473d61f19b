using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;

namespace secure
{
    public class CDecode
    {
        private  FileStream fileIn;
        private  FileStream fileOut;
        private  MemoryStream bufferIn;
        private  MemoryStream bufferOut;
        private  CryptoStream cryptoStream;
        private  byte[] byteIn;
        private  byte[] byteOut;
        private  byte[] readBuffer;
        private  long readLength;
        private  long totalLength;
        private  int length;

        public CDecode( )
        {
            try
            {
                //data initializiation
                readBuffer = new byte[1024];
                readLength = 0;
            }
            catch
            {
                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_CONSTRUCTOR, "Secure", this.GetType().ToString() + ", CDecode", Environment.StackTrace);
            }
        }

        static int ReadAllBytesFromStream(Stream stream, int length, out byte[] buffer)
        {
            buffer = new byte[length];

            int count = 0;
            int offset = 0;
            while (true)
            {
                //read a chunk off the data
                int numBytesRead = stream.Read(buffer, offset, 100);

                if (numBytesRead == 0)
                {
                    // we read everything.
                    break;
                }
                else
                {
                    //add counters
                    count += numBytesRead;
                    offset += numBytesRead;

                    //check if buffer needs to expand
                    if (offset + 100 >= length)
                    {
                        //put buffer in temp buffer
                        byte[] temp = new byte[length];
                        Array.Copy(buffer, temp, length);

                        //expand buffer (double size) and copy contents from temp
                        buffer = new byte[length * 2];
                        Array.Copy(temp, buffer, length); length *= 2;
                    }
                }
            }
            return count;
        }


        /// <summary>
        /// Convert file into a stream of bytes, decrypt with provider give key and vector, save to outputfile
        /// byte order marker 
        /// (EF BB BF UTF-8), 
        /// (FF FE UTF-16, little endian), 
        /// (FE FF UTF-16, big endian)
        /// </summary>
        /// <param name="filePath">Full path of file you wish to decrypt</param>
        /// <param name="outputFileName">Output file path</param>
        /// <param name="cryptoService">Type of encryption provider, must be one in System.Security.Cryptography</param>
        /// <param name="key">Key used to decrypt file, if key is null, exception will be thrown</param>
        /// <param name="IV">Vector used to decrypt file, if vector is null, exception will be thrown</param>
        /// <param name="decompress">Decompress the decrypted contents with gzip before saving</param>
        /// <exception cref="CSecureException">exception is thrown when decryption fails, example if either parameters are invalid</exception>
        public void DecryptFile(string filePath, string outputFileName, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV, bool decompress)
        {
            try
            {
                //guard for null param, empty filePath  
                if ((filePath == null || filePath == String.Empty) || cryptoService == null || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                // more guards
                if (!File.Exists(Path.GetFullPath(filePath)))
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_FILE_NOT_FOUND, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                fileIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                bufferOut = new MemoryStream();
                MemoryStream compressStream = new MemoryStream();
                totalLength = fileIn.Length;

                //copy total length of file as buffer out length
                bufferOut.SetLength(totalLength);

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of file, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    length = fileIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);

                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);
                                compressStream = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);

                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                compressStream = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);

                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                compressStream = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            compressStream = new MemoryStream(byteOut);
                        }
                        break;
                }


                //close file in reader
                fileIn.Close();

                if (decompress)
                {
                    GZipStream decompressDeflate = new GZipStream(compressStream, CompressionMode.Decompress);
                    byte[] buffer = null;

                    int count = ReadAllBytesFromStream(decompressDeflate,(int)compressStream.Length * 10, out buffer);

                    decompressDeflate.Close();

                    //create output file
                    FileStream file = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.Write);
                    file.Write(buffer, 0, count);
                    file.Close(); 
                }
                else
                {
                    //create output file
                    FileStream file = new FileStream(outputFileName, FileMode.Create, FileAccess.Write, FileShare.Write);
                    file.Write(compressStream.ToArray(), 0, (int)compressStream.Length);
                    file.Close();
                }
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, close the files and rethrow it
            catch (CSecureException ex)
            {
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //we want to be reasonable that memory resources are cleaned up
                //in event of failure, make sure memory is released and files closed
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }


        public void DecryptFile(string filePath, string outputFileName, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null params, empty params, filePath,outputFilepath
                if ((filePath == null || filePath == String.Empty)
                    || (outputFileName == null || outputFileName == String.Empty)
                    || cryptoService == null
                    || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //more guards
                if (!File.Exists(Path.GetFullPath(filePath)))
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_FILE_NOT_FOUND, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                fileIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                fileOut = new FileStream(outputFileName, FileMode.OpenOrCreate, FileAccess.Write);
                bufferOut = new MemoryStream();
                fileOut.SetLength(0);
                totalLength = fileIn.Length;

                //copy total length of file as buffer out length
                bufferOut.SetLength(totalLength);

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of file, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    readBuffer.Initialize();
                    length = fileIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();
                //close file in reader
                fileIn.Close();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);

                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            //create output file
                            fileOut.Write(byteOut, 0, byteOut.Length);
                        }
                        break;
                }

                //close file out writer                        
                fileOut.Close();
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, close the files and rethrow it
            catch (CSecureException ex)
            {
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                if (fileOut != null)
                {
                    fileOut.Close();
                }
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //we want to be reasonable that memory resources are cleaned up
                //in event of failure, make sure memory is released and file out closed
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                if (fileOut != null)
                {
                    fileOut.Close();
                }
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }

        public void DecryptFile(string filePath, ref MemoryStream memoryStream, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null params, empty filePath, 
                if ((filePath == null || filePath == String.Empty)
                    || cryptoService == null
                    || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                // more guards
                if (!File.Exists(Path.GetFullPath(filePath)))
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_FILE_NOT_FOUND, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                fileIn = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                bufferOut = new MemoryStream();
                totalLength = fileIn.Length;

                //copy total length of file as buffer out length
                bufferOut.SetLength(totalLength);

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of file, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    length = fileIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);
                                memoryStream = new MemoryStream(byteOut);

                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }                           
                            memoryStream = new MemoryStream(byteOut);
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }                           
                             memoryStream = new MemoryStream(byteOut);
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            memoryStream = new MemoryStream(byteOut);
                        }
                        break;
                }
                //close file in reader
                fileIn.Close();
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, close the files and rethrow it
            catch (CSecureException ex)
            {
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //we want to be reasonable that memory resources are cleaned up
                //in event of failure, make sure memory is released and files closed
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }

        public void DecryptFile(MemoryStream memoryStream, string outputFileName, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null params
                if (memoryStream == null || outputFileName == null || outputFileName == String.Empty
                    || cryptoService == null
                    || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                bufferIn = memoryStream;
                bufferOut = new MemoryStream();
                bufferOut.SetLength(memoryStream.Length);
                fileOut = new FileStream(outputFileName, FileMode.OpenOrCreate, FileAccess.Write);
                fileOut.SetLength(0);
                totalLength = bufferIn.Length;

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of stream, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    length = bufferIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);

                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);

                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                
                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                
                                //create output file
                                fileOut.Write(byteOut, 0, byteOut.Length);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            
                            //create output file
                            fileOut.Write(byteOut, 0, byteOut.Length);
                        }
                        break;
                }
                //close file out writer
                fileOut.Close();
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, close the files and rethrow it
            catch (CSecureException ex)
            {
                if (fileOut != null)
                {
                    fileOut.Close();
                }
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //we want to be reasonable that memory resources are cleaned up
                //in event of failure, make sure memory is released and files closed
                if (fileOut != null)
                {
                    fileOut.Close();
                }
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }

        public void DecryptFile(MemoryStream memoryStreamIn, ref MemoryStream memoryStreamOut, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null params
                if (memoryStreamIn == null || memoryStreamOut == null
                    || cryptoService == null
                    || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                bufferIn = memoryStreamIn;
                bufferOut = memoryStreamOut;
                totalLength = bufferIn.Length;

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;
                //copy total length of stream as buffer out length
                bufferOut.SetLength(totalLength);

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of stream, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {                  
                    length = bufferIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);
                                memoryStreamOut = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                memoryStreamOut = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                memoryStreamOut = new MemoryStream(byteOut);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            memoryStreamOut = new MemoryStream(byteOut);
                        }
                        break;
                }
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, just rethrow that need not be handled here
            catch (CSecureException ex)
            {
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }

        public void DecryptFile(byte[] byteIn, ref byte[] byteOut, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null params
                if (byteIn == null
                    || cryptoService == null
                    || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                totalLength = byteIn.Length;

                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                //convert bytes into buffer
                bufferIn = new MemoryStream(byteIn);
                bufferOut = new MemoryStream();
                bufferOut.SetLength(bufferIn.Length);

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of buffer, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    length = bufferIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                        }
                        break;
                }
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, just rethrow that need not be handled here
            catch (CSecureException ex)
            {
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }


        /// <summary>
        ///  Convert file into a stream of bytes, decrypt with provider give key and vector, save to string buffer.
        ///  When pass string buffer as parameter pass it by reference.
        /// </summary>
        /// <param name="filename">Full path of file you wish to decrypt</param>
        /// <param name="buffer">Buffer that receives the decrypted string</param>
        /// <param name="cryptoService">Type of encryption provider, must be one in System.Security.Cryptography</param>
        /// <param name="key">Key used to decrypt file, if key is null, exception will be thrown</param>
        /// <param name="IV">Vector used to decrypt file, if vector is null, exception will be thrown</param>
        /// <exception cref="CSecureException">exception is thrown when decryption fails, example if parameter is invalid</exception>
        public void DecryptFile(string filename, ref string buffer, TripleDESCryptoServiceProvider cryptoService, byte[] key, byte[] IV)
        {
            try
            {
                //guard for null param, empty filePath  
                if ((filename == null || filename == String.Empty) || buffer == null || cryptoService == null || key == null || IV == null)
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_NULL_PARAM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //some more guards
                if (!File.Exists(Path.GetFullPath(filename)))
                {
                    throw new CSecureException((uint)CSecureException.MyErrors.ERROR_FILE_NOT_FOUND, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                }

                //initilize member data
                readLength = length = 0;
                fileIn = new FileStream(filename, FileMode.Open, FileAccess.Read);
                totalLength = fileIn.Length;


                //set provider key and vector
                cryptoService.Key = key;
                cryptoService.IV = IV;

                bufferOut = new MemoryStream();
                bufferOut.SetLength(fileIn.Length);

                //to decrypt stream we create an decrytion object with buffer out as the content
                cryptoStream = new CryptoStream(bufferOut, cryptoService.CreateDecryptor(), CryptoStreamMode.Write);

                //read entire contents of file, decrypt and put it in buffer that is bufferOut
                while (readLength < totalLength)
                {
                    length = fileIn.Read(readBuffer, 0, 1024);
                    cryptoStream.Write(readBuffer, 0, length);
                    readLength = readLength + length;
                }
                cryptoStream.FlushFinalBlock();

                //convert contents of buffer to array of bytes
                byteIn = bufferOut.ToArray();

                //look at first byte of byte array to determine encoding type
                switch (byteIn[0])
                {
                    //UTF-8
                    case 0xEF:
                        {
                            if (byteIn[1].Equals(0xBB) && byteIn[2].Equals(0xBF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 3];
                                Array.Copy(byteIn, 3, byteOut, 0, byteIn.Length - 3);
                                Encoding enc = new UTF8Encoding();
                                RemoveTrailing(ref byteOut, enc);
                                //put converted file into a string buffer
                                bufferIn = new MemoryStream(byteOut);
                                buffer = new StreamReader(bufferIn).ReadToEnd();

                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 little-endian
                    case 0xFF:
                        {
                            if (byteIn[1].Equals(0xFE))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                //put converted file into a string buffer
                                bufferIn = new MemoryStream(byteOut);
                                buffer = new StreamReader(bufferIn, new System.Text.UnicodeEncoding(false, false)).ReadToEnd();
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //UTF-16 big-endian
                    case 0xFE:
                        {
                            if (byteIn[1].Equals(0xFF))
                            {
                                //we dont want byte order marker continue to be in file
                                //so strip it, copy it to new array of bytes for output file
                                byteOut = new byte[byteIn.Length - 2];
                                Array.Copy(byteIn, 2, byteOut, 0, byteIn.Length - 2);
                                Encoding enc = new UnicodeEncoding();
                                RemoveTrailing(ref byteOut, enc);
                                //put converted file into a string buffer
                                bufferIn = new MemoryStream(byteOut);
                                buffer = new StreamReader(bufferIn, new System.Text.UnicodeEncoding(true, false)).ReadToEnd();
                            }
                            else
                            {
                                throw new CSecureException((uint)CSecureException.MyErrors.ERROR_INVALID_BOM, "Secure", this.GetType().ToString() + ", DecryptFile", Environment.StackTrace);
                            }
                            break;
                        }
                    //no byte order marker, it would appear its utf-8
                    //BOM is optional in utf-8
                    default:
                        {
                            byteOut = new byte[byteIn.Length];
                            Array.Copy(byteIn, 0, byteOut, 0, byteIn.Length);
                            Encoding enc = new UTF8Encoding();
                            RemoveTrailing(ref byteOut, enc);
                            //put converted file into a string buffer
                            bufferIn = new MemoryStream(byteOut);
                            buffer = new StreamReader(bufferIn).ReadToEnd();

                        }
                        break;
                }
                //close file in reader
                fileIn.Close();
            }
            #region Handle Exception
            //if one of the defined exceptions are thrown, close the files and rethrow it
            catch (CSecureException ex)
            {
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                throw ex;
            }
            //any other exception is caught in 1 catch-all
            catch (Exception ex)
            {
                //we want to be reasonable that memory resources are cleaned up
                //in event of failure, make sure memory is released and files closed
                if (fileIn != null)
                {
                    fileIn.Close();
                }
                //source parameter
                if (!CSecureException.CheckErrorIDExists(ex))
                {
                    ex.Source = ((uint)CSecureException.MyErrors.ERROR_DECRYPT).ToString() + "|" + ex.Source;
                }
                //package exception and rethrow it up stack - if we can
                CSecureException.Rethrow(ex);
            }
            #endregion
        }

        /// <summary>
        /// Drops the null characters that pad the end of the decrypted text.
        /// </summary>
        private static void RemoveTrailing(ref byte[] buffer, Encoding encType)
        {
            int size = encType.GetByteCount("\0");
            int end = buffer.Length;
            while (end >= size && buffer.Skip(end - size).Take(size).All(b => b == 0))
            {
                end -= size;
            }
            Array.Resize(ref buffer, end);
        }
    }
}
