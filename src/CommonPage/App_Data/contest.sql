-- Contest entries, votes and player logins. SQL Server runs these in production; here MariaDB
-- stands in. Safe to load again: tables and sample rows are kept, procedures are replaced.
CREATE TABLE IF NOT EXISTS RapperInfo (
    id INT PRIMARY KEY,
    name NVARCHAR(200) NOT NULL,
    totalVote INT NOT NULL DEFAULT 0,
    imageUrl VARCHAR(500),
    imageUrlMobile VARCHAR(500),
    videoUrl VARCHAR(500)
);

CREATE TABLE IF NOT EXISTS RapperVote (
    id BIGINT AUTO_INCREMENT PRIMARY KEY,
    rapperId INT NOT NULL,
    userId BIGINT NOT NULL,
    createdAt DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS Users (
    userId BIGINT PRIMARY KEY,
    userName NVARCHAR(200),
    loginCount INT NOT NULL,
    lastLogin DATETIME NOT NULL
);

INSERT IGNORE INTO RapperInfo (id, name, totalVote, imageUrl, imageUrlMobile, videoUrl) VALUES
    (1, 'MC Blaze', 0, '/images/rapper/1.jpg', '/images/rapper/1m.jpg', 'https://video.example.com/1'),
    (2, 'Lil Storm', 0, '/images/rapper/2.jpg', '/images/rapper/2m.jpg', 'https://video.example.com/2'),
    (3, 'Young Echo', 0, '/images/rapper/3.jpg', '/images/rapper/3m.jpg', 'https://video.example.com/3');

DELIMITER //

CREATE OR REPLACE PROCEDURE usp_RapperInfo_Update(id INT, name NVARCHAR(200), totalVote INT,
    imageUrl VARCHAR(500), imageUrlMobile VARCHAR(500), videoUrl VARCHAR(500))
BEGIN
    UPDATE RapperInfo r
    SET r.name = name, r.totalVote = totalVote, r.imageUrl = imageUrl,
        r.imageUrlMobile = imageUrlMobile, r.videoUrl = videoUrl
    WHERE r.id = id;
END //

CREATE OR REPLACE PROCEDURE usp_Rapper_Vote(rapperId INT, userId BIGINT)
BEGIN
    INSERT INTO RapperVote (rapperId, userId, createdAt) VALUES (rapperId, userId, NOW());
    UPDATE RapperInfo r SET r.totalVote = r.totalVote + 1 WHERE r.id = rapperId;
    SELECT r.totalVote FROM RapperInfo r WHERE r.id = rapperId;
END //

-- A new user is added with one login; a returning one has the count raised and the name renewed.
CREATE OR REPLACE PROCEDURE usp_Users_Login(userId BIGINT, userName NVARCHAR(200))
BEGIN
    INSERT INTO Users (userId, userName, loginCount, lastLogin) VALUES (userId, userName, 1, NOW())
    ON DUPLICATE KEY UPDATE userName = VALUES(userName), loginCount = loginCount + 1, lastLogin = NOW();
END //

DELIMITER ;
