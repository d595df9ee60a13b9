using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SimpleSQL;

/// <summary>
/// Lazy singleton over the save's SQLite file, persistentDataPath/game.db. The first use makes the file
/// from Database.sql, which ships beside the build. Each call opens the file anew, so a new data
/// folder is picked up at once.
/// </summary>
public class DatabaseManager
{
    private static DatabaseManager m_DatabaseManager = null;
    public static DatabaseManager Instance
    {
        get
        {
            if (m_DatabaseManager == null)
            {
                m_DatabaseManager = new DatabaseManager();
            }
            return m_DatabaseManager;
        }
    }

    // 物品类型[1-4]对应的等级字段
    private static readonly string[] m_LevelColumns = { "ArmorLevel", "SpeedLevel", "DamageLevel", "ReloadLevel" };

    public List<DB_Level> GetLevel()
    {
        return Query<DB_Level>("SELECT * FROM Level ORDER BY Id");
    }

    public List<DB_DayRefresh> GetDayRefresh()
    {
        return Query<DB_DayRefresh>("SELECT * FROM DayRefresh ORDER BY Id");
    }

    public List<DB_Ship> GetAllShip()
    {
        return Query<DB_Ship>("SELECT * FROM Ship ORDER BY ShipId");
    }

    public List<DB_ShipItemLevel> GetShipItemLevel()
    {
        return Query<DB_ShipItemLevel>("SELECT * FROM ShipItemLevel ORDER BY ShipId, ItemLevel");
    }

    /// <summary>
    /// Raises one item level of the ship by one: index 1 armor, 2 speed, 3 damage, 4 reload. Other
    /// indexes change nothing.
    /// </summary>
    public void ShipItemLevelUp(int shipid, int index)
    {
        if (index < 1 || index > 4)
        {
            return;
        }
        string column = m_LevelColumns[index - 1];
        Execute("UPDATE Ship SET " + column + " = " + column + " + 1 WHERE ShipId = ?", shipid);
    }

    /// <summary>
    /// 返回Finish大于0的最大关卡ID，没有则返回0
    /// </summary>
    public int GetMaxFinishLevel()
    {
        List<DB_Level> list = Query<DB_Level>("SELECT * FROM Level WHERE Finish > 0 ORDER BY Id DESC LIMIT 1");
        return list.Count > 0 ? list[0].Id : 0;
    }

    /// <summary>
    /// Runs the given SQL as it is (MainLogic's update batches).
    /// </summary>
    public void UpdateSql(string sql)
    {
        Execute(sql);
    }

    private List<T> Query<T>(string sql, params object[] args) where T : new()
    {
        using (SimpleSQLManager db = Open())
        {
            return db.Query<T>(sql, args);
        }
    }

    private void Execute(string sql, params object[] args)
    {
        using (SimpleSQLManager db = Open())
        {
            db.Execute(sql, args);
        }
    }

    /// <summary>
    /// Opens game.db; a missing file is made by running Database.sql statement by statement (each
    /// ends with ';' at a line end). A failed script leaves no file behind.
    /// </summary>
    private SimpleSQLManager Open()
    {
        string path = Path.Combine(Application.persistentDataPath, "game.db");
        if (File.Exists(path))
        {
            return new SimpleSQLManager(path);
        }
        SimpleSQLManager db = new SimpleSQLManager(path);
        try
        {
            string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database.sql"));
            foreach (string sql in script.Replace("\r\n", "\n").Split(";\n"))
            {
                if (sql.Trim().Length > 0)
                {
                    db.Execute(sql);
                }
            }
        }
        catch
        {
            db.Dispose();
            File.Delete(path);
            throw;
        }
        return db;
    }
}
