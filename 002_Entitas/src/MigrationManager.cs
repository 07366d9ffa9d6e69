/*
 * Brings a loaded player profile up to the current save version. No migration is known yet, so
 * a profile is only stamped with migrationVersion.
 */
public static class MigrationManager
{
    public static int migrationVersion = 1;

    public static PlayerData RunMigrations(PlayerData player)
    {
        player.migrationVersion = migrationVersion;
        return player;
    }
}
