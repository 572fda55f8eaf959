// Raised by CloudManager with the save data read from the cloud ("" when there is none).
public delegate void CloudReadData(string data);
