/*
 * Wraps an Avalonia IStorageFile so callers get its name, URI, read and write streams and a path
 * string through one type.
 */
using Avalonia.Platform.Storage;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Obnero.Ortak
{
    public class lantafenStorageItem
    {
        /// <summary>
        /// Stays null after the parameterless constructor; only getFilePath checks for that, and
        /// the other members read it directly.
        /// </summary>
        IStorageFile storageItem;
        public string Name 
        {
            get 
            {
                return storageItem.Name;
            }
            }
        public Uri Path
        {
            get { return storageItem.Path; }
        }
        public Task<Stream> OpenReadAsync() 
        {
            return storageItem.OpenReadAsync();
        }
        public Task<Stream> OpenWriteAsync()
        {
            return storageItem.OpenWriteAsync();
        }
        public lantafenStorageItem()
        {
            storageItem = null;
        }
        public lantafenStorageItem(IStorageFile file)
        {
            storageItem = file;
        }

        public string getFilePath()
        {
            if(storageItem != null)
            {
                if (storageItem.Path.IsFile)
                {
                    return storageItem.Path.LocalPath;
                }
                else
                {
                    return storageItem.Path.AbsolutePath;
                }
            }
            return null;
        }
    }
}
