-- The rows that the site needs to run: the administrator (admin / admin) and the default template set.
INSERT INTO Admin(UserName, Password, Purview, MultiLogin) VALUES('admin', 'D033E22AE348AEB5660FC2140AEC35850C4DA997', 2, 1);
INSERT INTO Project(ProjectName, Intro, IsDefault, ProjectPath) VALUES('默认模板', '系统默认模板', 1, 'Template/Default/');
