/*
 * Reads CSV rows into lists of T with CsvHelper, from an in-memory byte array or from a file path,
 * and writes a list of T to a file. Only IOException is wrapped, into a new IOException with its
 * own message; any other exception, such as a row that cannot be mapped to T, passes through
 * unchanged. Both readers log an error when they end with a null list.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

using CsvHelper;
using CsvHelper.Configuration;
using UnityEngine;

/// <summary>
/// csv格式文件读写
/// </summary>
public class CsvTools
{
    public static List<T> ReadCsvData<T>(byte[] data)
    {
        List<T> csvlist = null;
        try
        {
            using (Stream ms = new MemoryStream(data))
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    CsvReader csvReader = new CsvReader(sr);
                    // ToList reads every record while the streams are still open. GetRecords
                    // yields rows lazily, so enumerating it after the using blocks would read from
                    // a disposed stream.
                    csvlist = csvReader.GetRecords<T>().ToList(); 
                    sr.Close();
                    ms.Close();
                    ms.Dispose();
                }
            }
        }
        catch (IOException e)
        {
            throw new IOException("ReadCsvData encoding failed", e);
        }

        if (csvlist == null)
        {
            Debug.LogError("ReadCsvData READ failed");
        }

        return csvlist;
    }

    public static List<T> ReadCsvData<T>(string filePath)
    {
        List<T> csvlist = null;
        try
        {
            // A StreamReader built from a path reads UTF-8 unless the file begins with a byte
            // order mark naming another encoding.
            using (StreamReader sr = new StreamReader(filePath))
            {
                using (CsvReader csvReader = new CsvReader(sr))
                {
                    csvlist = csvReader.GetRecords<T>().ToList();
                }
                sr.Close();
            }
        }
        catch (IOException e)
        {
            throw new IOException("ReadCsvData encoding failed", e);
        }

        if (csvlist == null)
        {
            Debug.LogError("ReadCsvData READ failed");
        }

        return csvlist;
    }

    public static void CreateCsvFile<T>(string filePath, List<T> records)
    {
        try
        {
            // A StreamWriter built from a path creates the file or overwrites an existing one, and
            // writes UTF-8.
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                using (CsvWriter csvWriter = new CsvWriter(sw))
                {
                    csvWriter.WriteRecords(records);
                }
                sw.Close();
            }
        }
        catch (IOException e)
        {
            throw new IOException("WriteCsvFile encoding failed", e);
        }
    }
}
