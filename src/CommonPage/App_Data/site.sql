-- Site settings (SystemConfig rows), loaded with sqlite3 into App_Data/site.db when it is missing.
CREATE TABLE SystemConfigs (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL,
    Data TEXT
);
INSERT INTO SystemConfigs (Name, Data) VALUES
    ('WebTitle', 'Dragon Realm - online role-playing game'),
    ('WebDescription', 'Build your guild, raise your power and climb the rankings of every server.'),
    ('WebKeywords', 'game, rpg, guild, ranking'),
    ('WebImage', '/Content/share.png'),
    ('ITUNE_Url', 'https://apps.apple.com/app/id000000000'),
    ('GOOGLEPLAY_Url', 'https://play.google.com/store/apps/details?id=com.example.game'),
    ('APK_URL', '/download/game.apk');
