using System.IO;

public class CheckIfSecondInstance
{
	System.IO.FileStream fsMutex;   //filestream used as a 'mutex' implementation
	string fnameMutex; //name of mutex file

	public CheckIfSecondInstance(string MutexFilename)
	{
		fnameMutex=MutexFilename; //store name of mutex file
	}

	public bool IsAlreadyRunning()//return true if scheduler already running, else false
	{
		try
		{
			//try and open the file, creating as necessary
			fsMutex=System.IO.File.Open(fnameMutex,System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
			fsMutex.Lock(0,1); //share modes bind only this process where the OS does not enforce them; the lock binds all
			//if we got here we're the only process with the file and hence running, and so we leave the file open
			//return that scheduler is not already running
			return false;
		}
		catch //if creating the file failed then another process has an exclusive lock on it
		{
			return true; //so return that scheduler is already running
		}

	}
}
