/*
 * Wraps an Avalonia IStorageFile so picked files can be named, located, read and written through
 * one type; its members forward to the wrapped file.
 */
using Avalonia.Platform.Storage;

using System;
using System.IO;
using System.Threading.Tasks;

namespace AvaCommon
{
    public class lantafenStorageItem
    {
        private IStorageFile storageItem;

        #region P U B L I C

        public string Name => storageItem.Name;
        public Uri Path => storageItem.Path;

        public Task<Stream> OpenReadAsync() => storageItem.OpenReadAsync();
        public Task<Stream> OpenWriteAsync() => storageItem.OpenWriteAsync();
        /// <summary>
        /// Copies the read stream into memory, so it works even when the stream cannot report its
        /// length; both streams are disposed before the method returns.
        /// </summary>
        public async Task<byte[]> fnReadAllBytes()
        {
            using var okunan = await storageItem.OpenReadAsync();
            using var bellek = new MemoryStream();
            await okunan.CopyToAsync(bellek);
            return bellek.ToArray();
        }

        #endregion

        public lantafenStorageItem() 
        {
            storageItem = null;
        }

        public lantafenStorageItem(IStorageFile file) 
        {
            storageItem = file;
        }

        /// <summary>
        /// Gives the local path for file URIs and the URI's AbsolutePath for any other scheme; null
        /// when no file is wrapped.
        /// </summary>
        public string getFilePath() 
        {
            if (storageItem != null)
            {
                if (storageItem.Path.IsFile)
                    return storageItem.Path.LocalPath;
                return storageItem.Path.AbsolutePath;
            }

            return null;
        }
    }
}
